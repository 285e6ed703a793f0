using System.Collections.Generic;

/*
Measures how far apart two rankings of the same items are:
    -Distance: how far the items of one ranking lie from their places in the other
    -CalcItemsMoved: the fewest single-item moves (drag one item to a new place) that turn one ranking into the other
 */
public static class MoveAlgorithm
{
    /// <summary>
    /// Sum over the items of <paramref name="from"/> of the absolute difference between the item's index there
    /// and its index in <paramref name="to"/>. Items missing from <paramref name="to"/> are not counted.
    /// </summary>
    public static float Distance(List<string> from, List<string> to)
    {
        float distance = 0f;
        for (int i = 0; i < from.Count; i++)
        {
            int otherIndex = to.IndexOf(from[i]);
            if (otherIndex < 0)
            {
                continue;
            }
            distance += System.Math.Abs(otherIndex - i);
        }
        return distance;
    }

    /// <summary>
    /// The fewest single-item moves that turn <paramref name="from"/> into <paramref name="to"/>:
    /// the items that keep their relative order (the longest common subsequence) stay, every other item is moved once.
    /// </summary>
    public static int CalcItemsMoved(List<string> from, List<string> to)
    {
        return from.Count - LongestCommonSubsequence(from, to);
    }

    private static int LongestCommonSubsequence(List<string> a, List<string> b)
    {
        // lengths[i, j] = length of the longest common subsequence of a[0..i) and b[0..j)
        int[,] lengths = new int[a.Count + 1, b.Count + 1];
        for (int i = 1; i <= a.Count; i++)
        {
            for (int j = 1; j <= b.Count; j++)
            {
                if (a[i - 1] == b[j - 1])
                {
                    lengths[i, j] = lengths[i - 1, j - 1] + 1;
                }
                else
                {
                    lengths[i, j] = System.Math.Max(lengths[i - 1, j], lengths[i, j - 1]);
                }
            }
        }
        return lengths[a.Count, b.Count];
    }
}
