/*
 * Keeps a reorderable UI list of ListElement children, tracks how far the player has changed its
 * order, and logs each change in a MoveHistoryLog. Drag callbacks only set a flag through
 * LogMoveNextFrame. The next Update reads the order from the child hierarchy, and MaybeLogMove
 * then relabels ranks, updates the counter and records the move. When the limit is enforced, it
 * also reverts or undoes an order that costs too much. Cost is counted either as flips, the
 * forward displacement of items from the original order, or as moves, the number of items marked
 * as moved. The history and both order lists exist only after Init or LoadNewList has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions.ReorderableList;
using UnityEngine.UI;
using System.Linq;
using System;
public class ListController : MonoBehaviour
{
    private List<ListElement> listElements = new List<ListElement>();
    private List<string> originalOrder;
    private List<string> currentOrder;
    /// <summary>
    /// Set by the drop callbacks and cleared by MaybeLogMove, so each drop is processed once, in
    /// the following Update.
    /// </summary>
    private bool logMoveNextFrame = false;
    public Button undoButton;
    public ListElement listElementPrefab;
    /// <summary>
    /// When true, an over-limit order is logged and then undone; when false, the dropped item is
    /// pushed back by the excess flips before logging. Only flip mode reads it.
    /// </summary>
    public bool illegalMoveReverts = false;
    private bool useFlips = true;
    /// <summary>
    /// Gates every limit check: while false, IsIllegalState always reports legal and
    /// MaybeRevertFlips does nothing.
    /// </summary>
    public bool enforceFlipLimit = false;

    public CounterController counter;

    private ListElement lastDroppedElement;


    public MoveHistoryLog moveHistory;
    /// <summary>
    /// Frames left during which rank changes are applied without flip animations; Update counts it
    /// down to zero.
    /// </summary>
    public int framesToNotAnimate;
    public void Init(List<string> objects, bool showPoints, bool useFlipsNotMoves)
    {
        // Kept so LoadNewList can rebuild the list with the same counting mode.
        useFlips = useFlipsNotMoves;
        ListElementSettings settings = new ListElementSettings(showPoints, useFlipsNotMoves);
        DestroyAllListElements();
        CreateListElements(objects, settings);
    }

    private void DestroyAllListElements()
    {
        foreach (var item in transform.GetComponentsInChildren<ListElement>())
        {
            Destroy(item.gameObject);
        }
        foreach (var element in listElements)
        {
            Destroy(element.gameObject);
        }
        listElements.Clear();

        // If these are seperate, it will delete items in the non-flip screen that wer in the flip screen! 
        foreach (var item in transform.parent.GetComponentsInChildren<ListElement>())
        {
            Destroy(item.gameObject);
        }

    }
    private void CreateListElements(List<string> itemNames, ListElementSettings settings)
    {
        listElements = new List<ListElement>();
        // Ranks start at 1, matching the 1-based ranks that UpdateLabels assigns by sibling order.
        for (int i = 0; i < itemNames.Count; i++)
        {
            var temp = Instantiate(listElementPrefab, transform);
            temp.Init(itemNames[i], i + 1, settings);
            listElements.Add(temp);
        }
        originalOrder = itemNames;
        currentOrder = itemNames;
        // A fresh history starts with the given order as its only entry, so nothing can be undone
        // after a reload.
        moveHistory = new MoveHistoryLog(originalOrder);
    }

    public void LoadNewList(List<string> currentItems, bool showPoints)
    {
        DestroyAllListElements();

        ListElementSettings settings = new ListElementSettings(showPoints, useFlips);
        CreateListElements(currentItems, settings);
    }

    private void MaybeLogMove()
    {
        if (logMoveNextFrame)
        {
            logMoveNextFrame = false;
            UpdateLabels();
            // In flip mode the cost is recomputed from the whole order. In move mode it is the
            // count of items flagged as moved, which depends on the history, so the move is logged
            // first and the flags are refreshed before the limit check.
            if (useFlips)
            {
                int numFlips = UpdateFlipCount(false);

                if (!illegalMoveReverts)
                {
                    // The revert runs before logging, so RevertIllegalMove still finds the
                    // previous configuration as the history's current move.
                    MaybeRevertFlips(numFlips);
                    moveHistory.MaybeAddMove(currentOrder);
                }
                else
                {
                    moveHistory.MaybeAddMove(currentOrder);
                    if (IsIllegalState())
                    {
                        // With illegalMoveReverts set, the over-limit order is first logged and
                        // then removed by Undo, which restores the previous order.
                        Undo();
                    }
                }
            }
            else
            {
                // The dropped element is logged with the move, which is what later marks it as
                // moved in HasItemBeenMoved.
                moveHistory.MaybeAddMove(currentOrder, lastDroppedElement);

                UpdateLabels();

                if (IsIllegalState())
                {
                    Undo();
                }

                UpdateLabels();
                UpdateMoveCount(false);
            }

            // Undo stays disabled while the history holds only the starting order.
            undoButton.interactable = moveHistory.CanUndo();
        }
    }

    public void MaybeRevertFlips(int numFlips)
    {
        if (enforceFlipLimit)
        {
            RevertFlips(numFlips);
        }
    }

    public void LogMoveNextFrame(ReorderableListEventStruct s)
    {
        // Handler for the reorderable list's drop event; the dropped object must carry a
        // ListElement.
        lastDroppedElement = s.DroppedObject.GetComponent<ListElement>();
        logMoveNextFrame = true;
    }

    public void LogMoveNextFrame(ListElement droppedListElement)
    {
        lastDroppedElement = droppedListElement;
        logMoveNextFrame = true;
    }

    public void LogMoveNextFrame()
    {
        logMoveNextFrame = true;
    }

    public void SetNoFlipFrames(int n)
    {
        framesToNotAnimate = n;
        Debug.Log("No flip: ");
    }



    /// <summary>
    /// Ranks follow the current sibling order of the children, starting at 1, so they reflect the
    /// on-screen order rather than the tracked list. Animation is suppressed while
    /// framesToNotAnimate is above zero.
    /// </summary>
    public void UpdateLabels()
    {
        int i = 1;
        foreach (var element in GetComponentsInChildren<ListElement>())
        {
            element.UpdateRank(i, true, framesToNotAnimate == 0);
            i += 1;
        }

        if (!useFlips)
        {
            foreach (var element in listElements)
            {
                element.hasBeenMoved = moveHistory.HasItemBeenMoved(element);
            }
        }
    }

    void Update()
    {
        // The order is read fresh from the hierarchy each frame, before MaybeLogMove, so a
        // deferred drop sees the order as it now stands.
        currentOrder = GetComponentsInChildren<ListElement>().ToList().
            Select(o => o.name).ToList();
        MaybeLogMove();
        if (framesToNotAnimate > 0)
        {
            framesToNotAnimate -= 1;
        }


    }

    private int CalculateCurrentFlips()
    {
        return CalculateFlips(originalOrder, currentOrder);
    }

    /// <summary>
    /// Sums how far each item has moved toward the end. Example: order1 [A,B,C] and order2 [B,C,A]:
    /// A goes from 0 to 2 and adds 2, while B and C move up and add nothing, giving 2. An item
    /// absent from order2 gets index -1 and adds nothing.
    /// </summary>
    public static int CalculateFlips(List<string> order1, List<string> order2)
    {
        int numFlips = 0;
        for (int i = 0; i < order1.Count; i++)
        {
            int newLocation = order2.FindIndex(o => o == order1[i]);
            if (newLocation > i)
            {
                numFlips += newLocation - i;
            }
        }
        return numFlips;
    }

    public int UpdateFlipCount(bool dragging = false)
    {
        if (useFlips)
        {
            currentOrder = GetCurrentOrder();
            int numFlips = CalculateCurrentFlips();
            counter.RedrawFlips(numFlips);
            return numFlips;
        }
        else
        {
            return UpdateMoveCount(dragging);
        }
    }

    public int UpdateMoveCount(bool dragging = false)
    {
        // While a drag is in progress, the item being dragged is counted in advance by adding one.
        int numMoves = GetMoveCount() + (dragging ? 1 : 0);
        counter.RedrawFlips(numMoves);
        return numMoves;
    }

    public int GetMoveCount()
    {
        int moveCount = 0;
        foreach (var element in listElements)
        {
            if (element.hasBeenMoved)
            {
                moveCount += 1;
            }
        }
        return moveCount;
    }

    public List<string> GetMovedItems()
    {
        List<string> output = new List<string>();
        foreach (var element in listElements)
        {
            // Names are deduplicated, so two elements with the same name are reported once.
            if (element.hasBeenMoved & !output.Contains(element.name))
            {
                output.Add(element.name);
            }
        }
        return output;
    }
    void RevertFlips(int numFlips)
    {
        // Example: with maxFlips 3 and 5 flips, the move is 2 over and the dropped item is shifted
        // back by 2. At or under the limit nothing changes.
        int exceededFlipsBy = numFlips - counter.maxFlips;

        if (exceededFlipsBy > 0)
        {
            RevertIllegalMove(exceededFlipsBy);
        }
    }

    public bool IsIllegalState()
    {
        if (!enforceFlipLimit)
        {
            return false;
        }

        if (useFlips)
        {
            currentOrder = GetCurrentOrder();
            return (CalculateCurrentFlips() > counter.maxFlips);
        }
        else
        {
            return (GetMoveCount() > counter.maxFlips);
        }
    }

    void RevertIllegalMove(int exceededFlipsBy)
    {
        int originalPosition = moveHistory.GetCurrentMove().
            FindIndex(o => o == lastDroppedElement.name);
        int currentPosition = currentOrder.
            FindIndex(o => o == lastDroppedElement.name);
        Debug.Log($"Original location: {originalPosition}, Current Location: {currentPosition}");

        // The item is moved back toward where it was before the drop. Example: an item dropped at
        // index 6 from index 2 with an excess of 2 ends at index 4.
        int newPosition = currentPosition > originalPosition ?
            currentPosition - exceededFlipsBy : currentPosition + exceededFlipsBy;

        lastDroppedElement.gameObject.transform.SetSiblingIndex(newPosition);
        UpdateLabels();
        UpdateFlipCount(false);
    }

    public void AnimateNewRound(float baseDelay, float delayPerElement, float delayToEnd, float speed)
    {
        int flips = 0;
        string lastElementFlipped = "";
       
        foreach (var element in listElements)
        {
        }
        ScrollRect scrollRect = GetComponentInParent<ScrollRect>();
        RectTransform mask = transform.parent.GetComponentInParent<RectTransform>();
        RectTransform contentRect = GetComponent<RectTransform>();

        if (flips > 0)
        {
           
            if (contentRect.rect.height > mask.rect.height)
            {
				
                // Calculate the item we care about positioning to as the end of the scrolltranisiton
                int firstElementWithFlip = listElements.FindIndex(o => o.name == lastElementFlipped);
                
                Debug.Log("todo: animate scrollbar");
            } 
        }
    }

    /// <summary>
    /// Counts positions whose item differs from the original order. Example: [B,A,C] against
    /// [A,B,C] gives 2. The original order must be at least as long as the current one, since it is
    /// indexed by the same positions.
    /// </summary>
    public int CalculateNumToFlip()
    {
        currentOrder = GetCurrentOrder();
        int numToFlip = 0;
        for (int i = 0; i < currentOrder.Count; i++)
        {
            if (currentOrder[i] != originalOrder[i])
            {
                numToFlip += 1;
            }
        }
        return numToFlip;
    }

    /// <summary>
    /// Reorders the children to match the previous logged configuration, moving each named element
    /// to its index in turn. Every name in that configuration must match an element in
    /// listElements.
    /// </summary>
    public void Undo()
    {
        List<string> newOrder = moveHistory.Undo();
        undoButton.interactable = moveHistory.CanUndo();
        for (int i = 0; i < newOrder.Count; i++)
        {
            listElements.Find(o => o.name == newOrder[i]).transform.SetSiblingIndex(i);
        }
        currentOrder = newOrder;
        UpdateLabels();
        UpdateFlipCount(false);
    }

    public List<string> GetCurrentOrder()
    {
        return currentOrder;
    }

    public List<ListElement> GetListElements()
    {
        return listElements;
    }
}
