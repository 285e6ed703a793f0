/*
 * Shows a row of tick icons and a label that count how many flips or moves a player has left. Init
 * picks the label word and the icon resource, clears old ticks, creates one tick per allowed
 * action, and then draws the state with none used. After that, RedrawFlips is called with the
 * running count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CounterController : MonoBehaviour
{
    Image tickPrefab;
    public Color onColor, offColor, textNormal, textError;
    List<Image> ticks = new List<Image>();
    public GameObject tickParent;
    public int maxFlips;
    private TMP_Text text;
    public bool useFlipsNotMoves;
    private string type;

    public void Init(int numFlips, bool useFlips)
    {
        useFlipsNotMoves = useFlips;
        type = useFlipsNotMoves ? "Flips" : "Moves";
        text = GetComponentInChildren<TMP_Text>();
        maxFlips = numFlips;

        LoadTickPrefab();
        // Reset runs before new ticks are created so that calling Init again does not stack new
        // ticks on top of the old ones.
        Reset();
        for (int i = 0; i < numFlips; i++)
        {

            Image t = Instantiate(tickPrefab, tickParent.transform);
            t.color = onColor;
            ticks.Add(t);


        }
        RedrawFlips(0);
    }

    private void LoadTickPrefab()
    {
        if (useFlipsNotMoves)
        {
            tickPrefab = Resources.Load<Image>("Tick");
        }
        else
        {
            tickPrefab = Resources.Load<Image>("Move Icon");
        }
    }
    public void RedrawFlips(int flipsUsed)
    {
        for (int i = 0; i < ticks.Count; i++)
        {
            // Ticks are used up from the left: with 5 ticks and flipsUsed 2, ticks 0 and 1 turn
            // offColor and ticks 2 to 4 keep onColor.
            if (i < flipsUsed)
            {
                ticks[i].color = offColor;
            }
            else
            {
                ticks[i].color = onColor;
            }
        }
        // When the count goes over the limit, for example 6 used of 5, the label shows the error
        // text in textError instead of a negative number.
        if (flipsUsed <= maxFlips)
        {
            text.text = string.Format("{0} {1} Remaining", maxFlips - flipsUsed, type);
            text.color = textNormal;
        }
        else
        {
            text.text = string.Format("No {0} left", type);
            text.color = textError;
        }
    }

    public void Reset()
    {
        foreach(Image i in ticks)
        {
            Destroy(i.gameObject);
        }
        ticks.Clear();
    }
}
