/*
 * Formats a list of strings, floats or ints as a numbered, multi-line string for logging, with one
 * overload for each element type.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugLogUtils
{
    public static string ListToItemizedString(List<string> list)
    {
        string output = "\n";
        for (int i = 0; i < list.Count; i++)
        {
            // The output starts with a newline; for example, [a, b] becomes a leading newline
            // followed by the lines "0) a" and "1) b", and an empty list gives only the newline.
            output += string.Format("{0}) {1}\n", i, list[i]);
        }
        return output;
    }
    public static string ListToItemizedString(List<float> list)
    {
        string output = "\n";
        for (int i = 0; i < list.Count; i++)
        {
            output += string.Format("{0}) {1}\n", i, list[i]);
        }
        return output;
    }
    public static string ListToItemizedString(List<int> list)
    {
        string output = "\n";
        for (int i = 0; i < list.Count; i++)
        {
            output += string.Format("{0}) {1}\n", i, list[i]);
        }
        return output;
    }
}
