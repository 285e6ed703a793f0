using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part inside the frame. The typed commands, one a frame: a command acts after the frame's updates and
/// before its destroys, as Unity's input does within a frame. A hand does not act in the frame in which a page
/// arrives: the old tiles stay in the list until the frame's destroys, so a command waits a frame then. And the
/// events the FlipChart's animations would raise, which the code leaves to them: the card shows the page's question
/// and round; closing the follow-up frees the list for dragging again.
/// </summary>
public class SceneDriver : MonoBehaviour
{
    internal readonly Queue<Action> commands = new Queue<Action>();
    internal FlipChartController flipChart;
    int triggersSeen;
    List<ListElement> tiles;

    void LateUpdate()
    {
        if (flipChart.ready)
        {
            // Runs every frame once ready, in place of the animation events that would set the
            // card.
            flipChart.SetQuestionText();
            flipChart.SetRoundText();
            List<string> triggers = flipChart.GetComponent<Animator>().triggers;
            // triggersSeen persists across frames, so each trigger is handled once, even when
            // several arrive in one frame.
            for (; triggersSeen < triggers.Count; triggersSeen++)
            {
                if (triggers[triggersSeen] == "Submit Confidence") { flipChart.followUpScreen.ResetView(); }
            }
        }
        if (commands.Count > 0 && ListSettled())
        {
            commands.Dequeue()();
        }
        tiles = flipChart.listController.GetListElements();  // a list reloaded after the updates is settled next frame
    }

    // False in a frame in which the list got new tiles before the updates
    bool ListSettled()
    {
        // This compares list references. A different list object means the tiles were reloaded
        // this frame. Before the first LateUpdate there is nothing to compare, so the list counts
        // as settled.
        return tiles == null || tiles == flipChart.listController.GetListElements();
    }
}
