/*
 * Writes phase-specific guidance into one text field. The first polled-round call stores the move
 * counts that the second call reuses when it gets no arguments. Call it before the second call, or
 * the counts stay at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.UI.Extensions;

public class InstructionController : MonoBehaviour
{
    public TMP_Text topInstructionText;
    public ButtonController buttonController;

    public RectTransform flipChartScrollView;

    /// <summary>
    /// Shared between the two polled-round methods.
    /// </summary>
    int numFlipsAvailable;
    int numFlipsMadeToUserRanking;
    public void Init()
    {
    }

    public void SetOverviewInstructions()
    {
        string s = "When using FlipChart your job is to create the best <b>ranking</b> " +
        "you can by <b>dragging tiles</b> up and down. Click \'Show Animation\' to see an example.";
        topInstructionText.text = s;
    }

    public void SetOverviewInstructions2()
    {
        string s = "There's a catch: you're only allowed a <b>limited number of moves</b> (as shown in blue) each round.\n" + 
        "This means you must choose your moves carefully.";

        topInstructionText.text = s;
    }


    /// <summary>
    /// Saves numFlips and flipsMadeToUserRanking for SetPolledInstructions2. Only round and
    /// responsesToLastRound appear in this text.
    /// </summary>
    public void SetPolledInstructions1(int round, int responsesToLastRound, List<string> items, int numFlips, int flipsMadeToUserRanking)
    {
        numFlipsAvailable = numFlips;
        numFlipsMadeToUserRanking = flipsMadeToUserRanking;

        string s = String.Format("In <b>Round {0}</b> you created the above ranking." + 
        "\nWe combined your ranking with <b>{1}</b> other random users' rankings to create a Swarm Ranking.",
        round, responsesToLastRound);

        topInstructionText.text = s;
    }

    public void SetPolledInstructions2(int NumMovesMade = -1, int flipsAvailable = -1)
    {
        // Only positive values overwrite the stored counts, so the -1 defaults and 0 keep earlier
        // values.
        if (NumMovesMade > 0){
            numFlipsMadeToUserRanking = NumMovesMade;
        }
        if (flipsAvailable > 0){
            numFlipsAvailable = flipsAvailable;
        }

        // Picks the singular form only for exactly one, so 1 gives "1 move" and 3 gives "3 moves".
        string numberMovesAllowedString = String.Concat(numFlipsAvailable.ToString() + " ", (numFlipsAvailable != 1 ? "moves" : "move"));
        
        string s = "Using no more than <b>" + numberMovesAllowedString + "</b>, optimize the\norder of the Swarm Ranking ranking above.";

        topInstructionText.text = s;
    }

    public void SetDefaultInstructions(int numFlips)
    {
        //defaultInstructions
        string s = String.Format("Using no more than <b>{0} moves</b>, optimize the order of this list.", numFlips);

        topInstructionText.text = s;
    }

    public void SetIframeInstructions()
    {
        string s = "Take a look at the media window above. When you're ready to move on, click \'Continue\'.";

        topInstructionText.text = s;
    }

    public void ToggleInstructions(bool show)
    {
        // Hides or shows this whole object, children included.
        gameObject.SetActive(show);
    }
}
