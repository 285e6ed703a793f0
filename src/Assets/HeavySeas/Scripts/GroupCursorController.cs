/*
 * Drives an on-screen cursor that shows how to reorder a list. It replays a queue of waypoints and
 * sends pointer drag events to the tiles under it. ReorderList, or ReorderListV2 when useV2Order
 * is set, plans the moves on a copy of the order. AddMovements turns each planned move into
 * waypoints appended to trajectoryQueue.trajectory. Each Update, CursorTrajectoryQueue eases the
 * cursor toward the head waypoint and pops it once it is reached and held long enough;
 * MoveAlongTrajectory then compares the head's dragging flag with isDragging to begin, continue or
 * end a drag. When the queue empties, the animator gets a finish trigger and any stored button
 * becomes interactable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One waypoint. The cursor travels to endPosition at a relative speed, and dragging says whether a
/// drag is held while this item is at the head. The item cannot be popped until minDelayToEnd
/// seconds of fixed time have passed since startTime.
/// </summary>
[System.Serializable]
public class CursorTrajectoryItem
{
    public Vector3 endPosition;
    public bool dragging;
    public float speed;
    public float minDelayToEnd;
    public float startTime;

    public CursorTrajectoryItem(Vector3 _endPosition, bool _drag, float _speed, float _minDelayToEnd = 0.0f)
    {
        endPosition = _endPosition;
        dragging = _drag;
        speed = _speed;
        minDelayToEnd = _minDelayToEnd;
        // Stamps construction time. The queue calls LogStart again when an item becomes the head,
        // so for later items the delay counts from then.
        LogStart();
    }

    public void LogStart()
    {
        startTime = Time.fixedTime;
    }

    public bool IsAfterMinTime()
    {
        // Strictly greater, so even with a zero delay at least one fixed-time step must pass after
        // startTime. This uses Time.fixedTime, while the queue's interpolation uses Time.time.
        return Time.fixedTime > startTime + minDelayToEnd;
    }
}


/// <summary>
/// FIFO of waypoints with the head at index 0. lastPosition and lastStartTime mark where and when
/// the current leg began; currentPosition is the eased output returned each frame.
/// </summary>
[System.Serializable]
public class CursorTrajectoryQueue
{
    public float speed;
    public List<CursorTrajectoryItem> trajectory;
    public Animator animator;
    private Vector3 lastPosition;
    private float lastStartTime;
    private Vector3 currentPosition;

    /// <summary>
    /// Call before UpdatePosition so the first leg starts from startPosition instead of the default
    /// zero vector.
    /// </summary>
    public void Init(Vector3 startPosition)
    {
        currentPosition = startPosition;
        ResetTrackers();
    }

    public Vector3 UpdatePosition()
    {
        MaybeIncrementTrajectoryGoal();
        if (trajectory.Count == 0)
        {
            return currentPosition;
        }
        // Fraction of the leg covered per second: global speed times item speed, divided by leg
        // length plus 0.1 so a zero-length leg does not divide by zero. Example: speed 1, item
        // speed 10, leg length 99.9 gives 10 / 100 = 0.1, about 10 s per leg; a zero-length leg
        // gives 100 per second.
        float adjustedVelocity = speed * trajectory[0].speed / ((lastPosition - GetNextPosition()).magnitude + .1f);
        // SmoothStep clamps its input to 0..1, so the cursor settles on the goal and stays there
        // until the item is popped.
        float time = Mathf.SmoothStep(0f, 1f, (Time.time - lastStartTime) * adjustedVelocity);
        currentPosition = Vector3.Lerp(lastPosition, GetNextPosition(), time);
        return currentPosition;
    }

    private void MaybeIncrementTrajectoryGoal()
    {
        // Move on if we're close to the goal and we've been there for a while
        if (trajectory.Count > 0 && currentPosition == trajectory[0].endPosition && trajectory[0].IsAfterMinTime())
        {
            trajectory.RemoveAt(0); 
            // Starts the next leg from where the cursor now is, at the current time, so the eased
            // motion begins again from 0.
            ResetTrackers();
            if (trajectory.Count > 0)
            {
                trajectory[0].LogStart();
            }
            else
            {
                // Reached only when the last waypoint is popped, so the trigger fires once per
                // finished queue; animator must have been assigned by a reorder call.
                animator.SetTrigger("Finish Animation");
            }
        }
    }

    private void ResetTrackers()
    {
        lastStartTime = Time.time;
        lastPosition = currentPosition;
    }

    private Vector3 GetNextPosition()
    {
        return trajectory[0].endPosition;
    }

    public Vector3 GetCurrentPosition()
    {
        return currentPosition;
    }
}




public class GroupCursorController : MonoBehaviour
{
    /// <summary>
    /// Added to each list element's world position to get the cursor target for that slot.
    /// </summary>
    public Vector3 offset;
    public Vector3 restPosition;
    public CursorTrajectoryQueue trajectoryQueue = new CursorTrajectoryQueue();
    /// <summary>
    /// ballisticSpeed drives long, coarse legs and fineSpeed the short corrective legs. restTime is
    /// the hold at grab and drop. ballisticError is the radius of the random miss in regular mode.
    /// </summary>
    public float ballisticSpeed = 10;
    public float fineSpeed = 2;
    public float restTime = .5f;
    public float ballisticError = 3;

    /// <summary>
    /// Used instead of a random miss whenever mode is not regular.
    /// </summary>
    public Vector3 gantryDraggingOffset;
    public bool useV2Order = true;
    public GroupCursorMode mode;
    private Button enableOnFinishButton;
    private Animator animator;

    /// <summary>
    /// True between the begin-drag and end-drag events sent by MoveAlongTrajectory.
    /// </summary>
    [SerializeField] private bool isDragging = false;
    private GameObject draggingObject;

    private GameObject cursor;
    public GraphicRaycaster graphicRaycaster;
    public Sprite gantrySprite;
    public Sprite cursorSprite;

    void Start()
    {
        // Takes the first Image found on this object or its children as the visible cursor.
        // SetMode and MoveAlongTrajectory both rely on it being set here.
        cursor = gameObject.GetComponentInChildren<Image>().gameObject;        
        trajectoryQueue.Init(restPosition);
    }

    // Update is called once per frame
    void Update()
    {
        MoveAlongTrajectory();
        MaybeSetButtonActive();
    }

    private void MaybeSetButtonActive()
    {
        // The button is only ever switched on here, never back off, once the queue has emptied.
        if (enableOnFinishButton != null) 
        {
            //Condition: Demonstration ended
            if (trajectoryQueue.trajectory.Count == 0)
            {
                enableOnFinishButton.interactable = true;
            }   
        }
    }
    /// <summary>
    /// The cursor value matches neither branch, so the sprite, pivot and scale stay unchanged.
    /// </summary>
    public void SetMode(GroupCursorMode _mode)
    {
        mode = _mode;
        if (mode == GroupCursorMode.regular)
        {
            cursor.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
            cursor.GetComponent<RectTransform>().localScale = 0.6f * Vector3.one;
            cursor.GetComponent<Image>().sprite = cursorSprite;
        }
        if (mode == GroupCursorMode.gantry)
        {
            cursor.GetComponent<RectTransform>().pivot = new Vector2(0f, .5f);
            cursor.GetComponent<RectTransform>().localScale = 1.8f * Vector3.one;
            cursor.GetComponent<Image>().sprite = gantrySprite;
        }
    }

    /// <summary>
    /// Stores the animator in the field and runs a reorder with a 2.5 s opening wait.
    /// </summary>
    public void DemonstrateReorder(
        List<ListElement> listElements,
        List<string> oldOrder,
        List<string> newOrder,
        Button _enableOnFinishButton,
        Animator _animator
        )
    {
        animator = _animator;
        ReorderList(listElements, oldOrder, newOrder, _enableOnFinishButton, animator, 2.5f);
    }

    /// <summary>
    /// Greedy planner. Each pass tries moving every misplaced item straight to its desired index,
    /// scores the result by CalculateFlips minus distance / 100, keeps a candidate, and applies it.
    /// Returns the number of moves planned. Waypoints are appended after a leading rest item that
    /// waits startDelay seconds.
    /// </summary>
    public int ReorderListV2(
        List<ListElement> listElements, 
        List<string> oldOrder,
        List<string> desiredOrder,
        Button _enableOnFinishButton, 
        Animator _animator, 
        float startDelay = 1f
    )
    {
        enableOnFinishButton = _enableOnFinishButton;
        trajectoryQueue.animator = _animator;

        string debugString = "REORDERING: \n\n OLD: \n";
        foreach (string old in oldOrder)
        {
            debugString += old + "\n";
        }
        debugString += "\nDESIRED NEW: \n";
        foreach (string newo in desiredOrder)
        {
            debugString += newo + "\n";
        }
        Debug.Log(debugString);

        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(restPosition, false, ballisticSpeed, startDelay));
        int timesReordered = 0;
        List<string> workingCopy = new List<string>();
        foreach (string old in oldOrder)
        {
            workingCopy.Add(old);
        }
        List<string> reorderedCopy = new List<string>();

        while (!workingCopy.SequenceEqual(desiredOrder))
        {
            // Starts one above the current flip count, so a candidate that does not lower the
            // count can still be chosen. Example: current flips 3 gives minFlips 4; a candidate at
            // i = 0 with 2 flips and distance 2 scores 1.98, is taken, and minFlips becomes 2; a
            // later candidate with 2 flips and distance 1 scores 1.99, is at or below 2, and
            // replaces it.
            int minFlips = ListController.CalculateFlips(workingCopy, desiredOrder) + 1;
            string bestItemToMove = "";

            for (int i =0; i < workingCopy.Count; i++)
            {
                if (workingCopy[i] != desiredOrder[i]) 
                {
                    reorderedCopy.Clear();
                    foreach (string old in workingCopy)
                    {
                        reorderedCopy.Add(old);
                    }
                    reorderedCopy.Remove(workingCopy[i]);
                    // Simulates the move: remove the item, then insert it at its desired index in
                    // the shortened list.
                    reorderedCopy.Insert(desiredOrder.IndexOf(workingCopy[i]), workingCopy[i]);

                    float flipsWithReorder = ListController.CalculateFlips(reorderedCopy, desiredOrder);
                    // Prefer shorter moves when the flip count is tied
                    flipsWithReorder -= Mathf.Abs(desiredOrder.IndexOf(workingCopy[i]) - i) / 100f;

                    if (flipsWithReorder <= minFlips)
                    {
                        bestItemToMove = workingCopy[i];
                        minFlips = (int)Mathf.Round(flipsWithReorder);
                    }
                }
            }

            // listElements are positional slots, so the cursor goes from the slot the item
            // occupies now to the slot it should end in.
            int oldIndex = workingCopy.FindIndex(o => o == bestItemToMove);
            int newIndex = desiredOrder.FindIndex(o => o == bestItemToMove);
            Vector3 startPosition = listElements[oldIndex].transform.position + offset;
            Vector3 endPosition = listElements[newIndex].transform.position + offset;
            AddMovements(startPosition, endPosition);
            // The move is applied to the working copy so the next pass scores from the new order.
            workingCopy.Remove(bestItemToMove);
            workingCopy.Insert(desiredOrder.IndexOf(bestItemToMove), bestItemToMove);
            timesReordered++;
        }

        // Final leg back to rest with no hold. Its dragging flag is false, which ends any drag
        // still open.
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(restPosition, false, ballisticSpeed, 0f));
        return timesReordered;
    }

    /// <summary>
    /// Used when useV2Order is false. For each target index in turn, finds where that item sits now
    /// and moves it there if needed, counting moves. Example: old [B, C, A], desired [A, B, C]: at
    /// i = 0, A is found at 2 and moved, giving [A, B, C]; the remaining indices already match, so
    /// the result is 1.
    /// </summary>
    public int ReorderList(
        List<ListElement> listElements, 
        List<string> oldOrder, 
        List<string> desiredOrder, 
        Button _enableOnFinishButton, 
        Animator _animator, 
        float startDelay = 1f
    ) 
    {
        if (useV2Order)
        {
            return ReorderListV2(listElements, oldOrder, desiredOrder, _enableOnFinishButton, _animator, startDelay);
        }
        int timesReordered = 0;
        enableOnFinishButton = _enableOnFinishButton;
        trajectoryQueue.animator = _animator;

        string debugString = "REORDERING: \n\n OLD: \n";
        foreach (string old in oldOrder)
        {
            debugString += old + "\n";
        }
        debugString += "\nDESIRED NEW: \n";
        foreach (string newo in desiredOrder)
        {
            debugString += newo + "\n";
        }
        Debug.Log(debugString);

        // Wait at the start
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(restPosition, false, ballisticSpeed, startDelay));

        List<string> workingCopy = new List<string>();
        foreach (string old in oldOrder)
        {
            workingCopy.Add(old);
        }

        for (int i = 0; i < desiredOrder.Count; i++)
        {
            int oldIndex = workingCopy.FindIndex(o => o == desiredOrder[i]);
            if (oldIndex != i)
            {
                Vector3 startPosition = listElements[oldIndex].transform.position + offset;
                Vector3 endPosition = listElements[i].transform.position + offset;
                AddMovements(startPosition, endPosition);
                workingCopy.RemoveAt(oldIndex);
                workingCopy.Insert(i, desiredOrder[i]);
                timesReordered++;
            }
        }
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(restPosition, false, ballisticSpeed, 0f));

        return timesReordered;
    }

    /// <summary>
    /// Regular mode gives a random point within a sphere of radius ballisticError; gantry and
    /// cursor modes give the fixed gantryDraggingOffset.
    /// </summary>
    private Vector3 GetInitialError()
    {
        if (mode == GroupCursorMode.regular)
        {
            return Random.insideUnitSphere * ballisticError; ;
        }
        else
        {
            return gantryDraggingOffset;
        }
    }

    /// <summary>
    /// One move becomes these waypoints, in order: a ballistic approach near the start, a fine
    /// correction onto it, and a hold of restTime with dragging set, which begins the drag. In
    /// gantry mode an extra offset leg follows. Then comes a ballistic carry near the end, a fine
    /// correction onto it, and a restTime item with dragging cleared, which releases as soon as it
    /// becomes the head. Gantry mode adds a trailing offset leg.
    /// </summary>
    private void AddMovements(Vector3 startPosition, Vector3 endPosition)
    {
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(startPosition + GetInitialError(), false, ballisticSpeed));
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(startPosition, false, fineSpeed));
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(startPosition, true, fineSpeed, restTime));
        if (mode == GroupCursorMode.gantry) { trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(startPosition + GetInitialError(), true, fineSpeed)); }
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(endPosition + GetInitialError(), true, ballisticSpeed, 0f));
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(endPosition, true, fineSpeed));
        trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(endPosition, false, fineSpeed, restTime));
        if (mode == GroupCursorMode.gantry) { trajectoryQueue.trajectory.Add(new CursorTrajectoryItem(endPosition + GetInitialError(), false, fineSpeed)); }
    }

    /// <summary>
    /// Position is updated first, so the drag checks below see the head as it stands after any pop
    /// this frame.
    /// </summary>
    public void MoveAlongTrajectory ()
    {
        cursor.transform.position = trajectoryQueue.UpdatePosition();


        #region Dragging Logic
        // Do the dragging.
        // The GraphicsRaycaster approach doesn't give us drag events, so doing this the hard way

        // PointerData is the same regardless of what we're doing
        if (trajectoryQueue.trajectory.Count > 0 && trajectoryQueue.trajectory[0].dragging && !isDragging) //Start drag
        {
            #region First Dragging Sequence Raycast
            List<RaycastResult> results = new List<RaycastResult>();
            draggingObject = null;
            // The raycast is made at the cursor's screen position. A tile is looked for only with
            // more than one hit; the last hit whose parent is tagged Tile wins.
            graphicRaycaster.Raycast(GetPointerEventData(true), results);
            if (results.Count > 1)
            {
                foreach (RaycastResult result in results)
                {
                    if (result.gameObject.transform.parent.tag == "Tile")
                    {
                        draggingObject = result.gameObject.transform.parent.gameObject;
                    } 
                }
            }
            #endregion
            // Each event gets a fresh PointerEventData, so no press or drag state is carried
            // between calls.
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.beginDragHandler);
            isDragging = true;
            Debug.Log("Dragging!");
        }

        // If we were dragging and should stop
        else if (trajectoryQueue.trajectory.Count > 0 && !trajectoryQueue.trajectory[0].dragging && isDragging) //Stop drag
        {
            // Sent on the first frame the head item is no longer dragging, to the object picked
            // when the drag began.
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.endDragHandler);
            isDragging = false;
        }

        // If we should be dragging, do that
        else if (isDragging)
        {
            ExecuteEvents.Execute(draggingObject, GetPointerEventData(true), ExecuteEvents.dragHandler);
        }
        #endregion
    }

    private PointerEventData GetPointerEventData(bool screenPosition = false)
    {
        PointerEventData cursorPointerEventData = new PointerEventData(EventSystem.current);
        if (screenPosition)
        {
            // Converts the cursor's world position to screen pixels, which is what the raycaster
            // and handlers expect; every call in this class passes true.
            cursorPointerEventData.position = Camera.main.WorldToScreenPoint(cursor.transform.position);
        }
        else
        {
            cursorPointerEventData.position = cursor.transform.position;
        }
        return cursorPointerEventData;
    }
}

/// <summary>
/// SetMode has branches for regular and gantry only; GetInitialError treats every mode except
/// regular like gantry.
/// </summary>
public enum GroupCursorMode
{
    regular,
    gantry,
    cursor
}
