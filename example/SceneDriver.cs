using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part inside the frame. The typed commands, one a frame: a command acts after the frame's updates and
/// before its destroys, as Unity's input does within a frame; a drag begins in the frame's update, before the lists'
/// updates (this comes first in the scene), and drops after them. A hand does not act in the frame in which a page
/// arrives: the list's own order is stale until its next update, so a command waits a frame then. And the events the
/// FlipChart's animations would raise, which the code leaves to them: the card shows the page's question and round;
/// closing the follow-up frees the list for dragging again.
/// </summary>
public class SceneDriver : MonoBehaviour
{
    internal readonly Queue<(Action update, Action late)> commands = new Queue<(Action, Action)>();
    internal FlipChartController flipChart;
    int triggersSeen;
    bool updated;
    List<ListElement> tiles;

    void Update()
    {
        if (commands.Count > 0 && commands.Peek().update != null && ListSettled())
        {
            updated = true;
            commands.Peek().update();
        }
    }

    void LateUpdate()
    {
        if (flipChart.ready)
        {
            flipChart.SetQuestionText();
            flipChart.SetRoundText();
            List<string> triggers = flipChart.GetComponent<Animator>().triggers;
            for (; triggersSeen < triggers.Count; triggersSeen++)
            {
                if (triggers[triggersSeen] == "Submit Confidence") { flipChart.followUpScreen.ResetView(); }
            }
        }
        if (commands.Count > 0 && (commands.Peek().update == null ? ListSettled() : updated))
        {
            updated = false;
            commands.Dequeue().late();
        }
        tiles = flipChart.listController.GetListElements();  // a list reloaded after the updates is settled next frame
    }

    // False in a frame in which the list got new tiles before the updates
    bool ListSettled()
    {
        return tiles == null || tiles == flipChart.listController.GetListElements();
    }
}
