using System.Collections.Generic;
using System.Linq;
using Xunit;

// Rankings are written as strings, one item a letter: "abcd" is the ranking a, b, c, d.
public static class Rankings
{
    public static List<string> Of(string items)
    {
        // Each character is one item, so an item name can only be a single character.
        return items.Select(c => c.ToString()).ToList();
    }
}

public class MoveAlgorithmTests
{
    [Theory]
    [InlineData("abcd", "abcd", 0f)]
    [InlineData("abcd", "bacd", 2f)]  // an adjacent swap: two items one place off
    [InlineData("abcd", "bcda", 6f)]  // a dragged from top to bottom: a three off, the rest one each
    [InlineData("abcd", "dcba", 8f)]
    public void DistanceSumsHowFarEachItemLiesFromItsPlace(string from, string to, float expected)
    {
        Assert.Equal(expected, MoveAlgorithm.Distance(Rankings.Of(from), Rankings.Of(to)));
        // The distance must be the same in both directions.
        Assert.Equal(expected, MoveAlgorithm.Distance(Rankings.Of(to), Rankings.Of(from)));
    }

    [Theory]
    [InlineData("abcd", "abcd", 0)]
    [InlineData("abcd", "bacd", 1)]
    [InlineData("abcd", "bcda", 1)]   // one drag, however far
    [InlineData("abcde", "badce", 2)]
    [InlineData("abcd", "dcba", 3)]
    public void ItemsMovedIsTheFewestSingleItemMoves(string from, string to, int expected)
    {
        Assert.Equal(expected, MoveAlgorithm.CalcItemsMoved(Rankings.Of(from), Rankings.Of(to)));
    }
}

public class CalculateFlipsTests
{
    [Theory]
    [InlineData("abcd", "abcd", 0)]
    [InlineData("abcd", "bacd", 1)]
    [InlineData("abcd", "bcda", 3)]   // a passes three items on its way down
    [InlineData("abcd", "dabc", 3)]   // d passes three items on its way up
    [InlineData("abcd", "dcba", 4)]
    public void FlipsCountThePlacesItemsMovedDown(string from, string to, int expected)
    {
        Assert.Equal(expected, ListController.CalculateFlips(Rankings.Of(from), Rankings.Of(to)));
    }

    [Theory]
    [InlineData("abcde", "ecadb")]
    [InlineData("abcde", "bdeac")]
    public void FlipsAreHalfTheDistanceEitherWay(string from, string to)
    {
        List<string> a = Rankings.Of(from);
        List<string> b = Rankings.Of(to);
        int flips = ListController.CalculateFlips(a, b);
        Assert.Equal(flips, ListController.CalculateFlips(b, a));
        // Every place one item moves down is matched by a place another moves up, so flips are
        // half the distance: dcba has distance 8 and 4 flips.
        Assert.Equal(MoveAlgorithm.Distance(a, b) / 2f, flips);
    }
}
