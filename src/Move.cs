/*
 * Holds one recorded reorder of a list item: its text, the index it moved from, the index it moved
 * to, and its original list position.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class Move
{
    public string item;
    public int moveStartIndex;
    public int moveEndIndex;
    public int originalListLocation;

    public Move(string item, int moveStartIndex, int moveEndIndex, int originalListLocation)
    {
        this.item = item;
        this.moveStartIndex = moveStartIndex;
        this.moveEndIndex = moveEndIndex;
        this.originalListLocation = originalListLocation;
    }
}
