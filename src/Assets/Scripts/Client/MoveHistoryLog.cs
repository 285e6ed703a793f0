/*
 * Records the sequence of list orders a player produces so they can be undone. moveHistory and
 * elementMoveHistory grow and shrink together, one entry per configuration, with a null element
 * for the starting order. uneditedMoveHistory only ever grows and records each undo as a one-item
 * marker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoveHistoryLog
{
    private List<List<string>> moveHistory;
    private List<ListElement> elementMoveHistory;
    private List<List<string>> uneditedMoveHistory;

    public MoveHistoryLog(List<string> startConfiguration)
    {
        moveHistory = new List<List<string>>();
        elementMoveHistory = new List<ListElement>();
        uneditedMoveHistory = new List<List<string>>();
        AddMove(startConfiguration);
    }

    public void MaybeAddMove(List<string> newConfiguration, ListElement lastDroppedElement = null)
    {
        // A repeat of the latest order is ignored, so a drop that changes nothing adds no undo
        // step.
        if (!newConfiguration.SequenceEqual(moveHistory[moveHistory.Count - 1]))
        {
            AddMove(newConfiguration, lastDroppedElement);
        }
    }

    public void AddMove(List<string> newConfiguration, ListElement lastDroppedElement = null)
    {
        moveHistory.Add(newConfiguration);
        elementMoveHistory.Add(lastDroppedElement);
        uneditedMoveHistory.Add(newConfiguration);
    }

    public List<string> GetCurrentMove()
    {
        return moveHistory[moveHistory.Count - 1];
    }

    public List<string> GetLastCompleteMove()
    {
        return moveHistory[moveHistory.Count - 1];
    }
    public List<List<string>> GetMoveHistory()
    {
        return moveHistory;
    }

	private bool IsItemInInitialLocation(ListElement item)
	{
		return moveHistory[0].FindIndex(o => o == item.name) == moveHistory[moveHistory.Count - 1].FindIndex(o => o == item.name);
	}

	public bool HasItemBeenMoved(ListElement item)
    {
		// An element counts as moved while any move still in the history names it as the dropped
		// element; undoing that move clears the mark.
		if (elementMoveHistory.Contains(item))
		{
			return true;
		}
        return false;
    }

    public bool CanUndo()
    {
        return moveHistory.Count > 1;
    }

    public List<string> Undo()
    {
        uneditedMoveHistory.Add(new List<string>() { "undo" });
        // The starting configuration is never removed. An undo with nothing to undo returns it
        // unchanged but still logs the marker.
        if (moveHistory.Count > 1)
        {
            moveHistory.RemoveAt(moveHistory.Count - 1);
            elementMoveHistory.RemoveAt(elementMoveHistory.Count - 1);
        }
        return moveHistory[moveHistory.Count - 1];
    }
}
