using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class AggregationLogEntry
{
    public int page;
    public User user;
    public List<string> shownList;
    public List<string> receivedList;
    public List<string> lastRoundShownList;
    public List<string> itemsMoved;
    public int totalMovesAllotted;
    public float requestReceivedTime; // Backing var
    public float requestProcessedTime; // Set by server

    public float[] receivedRankings;
    public float[] shownRankings;

    public float[] convictions;

    // Derived Quantities
    public float moveDist;
    public int moveCount;
    
    
    public AggregationLogEntry(int page, User user, List<string> shownList, float timeProcessed, QuestionResponse lastResponse, float[] shownRankings, float[] receivedRankings)
    {
        this.page = page;
        this.user = user;
        this.shownList = shownList;


        this.requestProcessedTime = timeProcessed;

        // Without a response, receivedList, itemsMoved, convictions, moveDist and moveCount keep
        // their defaults (null or 0).
        if (lastResponse != null)
        {
            this.receivedList = lastResponse.finalList;
            this.totalMovesAllotted = lastResponse.totalMovesAllotted;
            this.itemsMoved = lastResponse.itemsMoved;
            this.lastRoundShownList = lastResponse.initialList;

            this.convictions = lastResponse.convictions;

            // Both measures compare what is shown now with the final list the user sent last.
            this.moveDist = MoveAlgorithm.Distance(shownList, lastResponse.finalList);
            this.moveCount = MoveAlgorithm.CalcItemsMoved(shownList, lastResponse.finalList);

        }
        else
        {
            Debug.Log("Received null lastResponse");
        }
        // The rankings are stored whether or not there was a response.
        this.shownRankings = shownRankings;
        this.receivedRankings = receivedRankings;
    }
}

/*
    This class contains everything the server needs to know to process an aggregation request

    Stores the page ID and request sender to uniquely identify a request
 */
public class AggregationRequest
{
    public int page { get; private set; }
    public List<string> result;
    public User user { get; private set; }

    // for logging
    public NetworkConnection con;
    public AggregationRequest(User _user, int _page, NetworkConnection _con)
    {
        this.page = _page;
        this.user = _user;
        this.con = _con;
    }
}
/*
 * This class is the Server's representation of the Answer Aggregation algorithm process
 * Holds all open and completed requests
 * Resolving a request moves it from the open queue to the completed queue
 * 
 */
public class AggregationRequestQueue
{
    // Has a new active this frame
    public bool hasNewUpdates = false;

    // Holds requests that clients have initiated
    List<AggregationRequest> requests = new List<AggregationRequest>();
    // Holds requests that have been resolved
    List<AggregationRequest> completedRequests = new List<AggregationRequest>();
    
    public void AddRequestToQueue(AggregationRequest r)
    {
        requests.Add(r);
        // The flag is set here and cleared only by Clear.
        hasNewUpdates = true;
    }

    public List<AggregationRequest> GetAvailableRequests(int activePageID)
    {
        // Requests for the active page and any earlier page. Requests for later pages stay queued.
        return requests.FindAll(o => o.page <= activePageID);
    }

    public void ResolveRequest(AggregationRequest r, List<string> aggregation)
    {
        try
        {
            requests.Remove(r);
            // The result travels with the request into the completed list.
            r.result = aggregation;
            completedRequests.Add(r);
        }
        catch
        {
            Debug.LogError("Request was not in open requests!");
        }
    }

    public void Clear()
    {
        // Both lists start empty, and the new-updates flag is cleared too.
        requests = new List<AggregationRequest>();
        completedRequests = new List<AggregationRequest>();
        hasNewUpdates = false;
    }
}
