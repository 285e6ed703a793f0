/*
 * Drives one row of the reorderable list: its name and rank labels, the points text derived from
 * rank, arrows showing how far it has moved from its starting rank, and its background colour.
 * ListController calls Init once and then UpdateRank whenever the order changes. An animated rank
 * change plays a flip that shows the old rank on the front face and the new one on the back.
 * Update recolours the row every frame from its error state, whether it sits under its original
 * parent, and whether it has been moved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System.Linq;
using UnityEngine.UI.Extensions.ReorderableList;

public class ListElement : MonoBehaviour
{
	[Header("Settings")]
	public bool useReadout = false;
    [Header("Objects")]
	public new string name;
	public int rank;
	public bool useRankID;
	public TMP_Text frontLabel;
    public TMP_Text backLabel;
	public TMP_Text frontRank;
    public TMP_Text backRank;
	public RectTransform arrowParent;
    public TMP_Text effectLabel;
    public TMP_Text arrowReadout;
	public int startRank;
    public Color upArrowColor;
	public Color downArrowColor;
	public ListElementSettings settings;
	private List<GameObject> drawnArrows = new List<GameObject>();
    private Timer errorDecayTimer;
    public AudioClip flipSound;
	private AudioSource audioSource;

	private Image background;
	private ElementState state;
	public Color selectedColor;
	public Color unselectedColor;
	public Color errorColor;
	public Color movedColor;
	public Animation flipAnimations;
	private Transform originalParent;

	public bool hasBeenMoved = false;


	private GameObject arrow;


	public void Init(string _name, int _startRank, ListElementSettings _settings)
	{
		// The original parent is cached so UpdateColor can tell when the element sits under a
		// different parent and colour it as selected.
		originalParent = transform.parent;

		name = _name;
		startRank = _startRank;
		rank = _startRank;
		settings = _settings;
		UpdateLabels();
		arrow = Resources.Load<GameObject>("Arrow");
		background = GetComponentInChildren<Image>();
		// Requires a scene object named "Audio Source" with an AudioSource component.
		audioSource = GameObject.Find("Audio Source").GetComponent<AudioSource>();

	}

	public void UpdateRank(int newRank, bool showArrows, bool animate = false)
	{
		// Direction follows the rank change: a smaller rank number flips down and a larger one
		// flips up, while an equal rank plays nothing.
		if (newRank < rank && animate)
		{
			AnimateFlipDown(newRank);
		}
		if (newRank > rank && animate)
		{
			AnimateFlipUp(newRank);
		}
		rank = newRank;
		// An animated update leaves the labels to the flip: the old rank on the front, the new on the back
		if (!animate || useRankID)
		{
			UpdateLabels();
		}
		if (showArrows)
		{
			UpdateArrows();
		}
		
		
	}

	private void AnimateFlipUp(int newRank)
	{
		frontLabel.text = rank + ") " + name;
		backLabel.text = newRank + ") " + name;
		if (flipAnimations.isPlaying)
		{
			flipAnimations.Stop();
		}
		flipAnimations["Flip Up"].speed = 4f;
		flipAnimations.Play("Flip Up");

		if (settings.showPoints)
		{
			// Points fall by 20 per rank: rank 1 gives Win 100 Pts, rank 6 gives Win 0 Pts, and
			// rank 7 gives Lose 20 Pts.
			int numPoints = 120 - 20 * newRank;
			if (numPoints < 0)
			{
				effectLabel.text = string.Format("Lose {0} Pts", -numPoints);
			}
			else
			{
				effectLabel.text = string.Format("Win {0} Pts", numPoints);
			}
		}
		else
		{
			effectLabel.text = "";
		}

		// Make sound
		if (transform.parent.name == "FlipChart Scroll View")
		{
			audioSource.PlayOneShot(flipSound);
		}
    }
	private void AnimateFlipDown(int newRank)
	{
		frontLabel.text = rank + ") " + name;
		backLabel.text = newRank + ") " + name;
		if (flipAnimations.isPlaying)
		{
			flipAnimations.Stop();
		}
		flipAnimations["Flip Down"].speed = 4f;
		flipAnimations.Play("Flip Down");
		if (settings.showPoints)
		{
			int numPoints = 120 - 20 * newRank;
			if (numPoints < 0)
			{
				effectLabel.text = string.Format("Lose {0} Pts", -numPoints);
			}
			else
			{
				effectLabel.text = string.Format("Win {0} Pts", numPoints);
			}
		}
		else
		{
			effectLabel.text = "";
		}

		// Make sound
		if (transform.parent.name == "FlipChart Scroll View")
		{
			audioSource.PlayOneShot(flipSound);
		}
	}

	void UpdateOffset()
	{

	}
	private void UpdateLabels()
	{
		// With useRankID the rank goes in its own field and the label shows only the name;
		// otherwise both are combined, as in "3) name".
		if (useRankID)
		{
			frontRank.text = rank.ToString();
			backRank.text = rank.ToString();
            frontLabel.text = name;
            backLabel.text = name;
		}
		else
		{
			frontLabel.text = rank + ") " + name;
            backLabel.text = rank + ") " + name;
        }
		
		if (settings.showPoints)
		{
			int numPoints = 120 - 20 * rank;
			if (numPoints < 0)
			{
				effectLabel.text = string.Format("Lose {0} Pts", -numPoints);
			}
			else
			{
				effectLabel.text = string.Format("Win {0} Pts", numPoints);
			}
		}
		else
		{
			effectLabel.text = "";
		}
	}

	private void UpdateArrows()
	{
		// The offset is positive when the item now ranks lower than it started and negative when
		// it has moved up. Example: start 5 and rank 2 give -3, which draws three up-coloured
		// arrows at rotation 0.
		int offset = rank - startRank;
		if (useReadout)
		{
			// Readout mode keeps a single arrow and shows the distance as a number.
			if (drawnArrows.Count < 1)
			{
				var i = Instantiate(arrow, arrowParent, false);
				drawnArrows.Add(i);
			}
			if (offset != 0)
			{
				arrowReadout.text = Mathf.Abs(offset).ToString();
				arrowReadout.color = offset < 0 ? upArrowColor : downArrowColor;
				drawnArrows[0].SetActive(true);
				drawnArrows[0].GetComponent<Image>().color = offset < 0 ? upArrowColor : downArrowColor;
				drawnArrows[0].GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, offset < 0 ? 0 : 180);
			}
			else
			{
				arrowReadout.text = "";
				drawnArrows[0].SetActive(false);
			}
		}
		else
		{

			// The arrow pool only grows; arrows beyond the current distance are deactivated rather
			// than destroyed.
			while (drawnArrows.Count < Mathf.Abs(offset))
			{
				var i = Instantiate(arrow, arrowParent, false);
				drawnArrows.Add(i);
			}
			foreach (var item in drawnArrows)
			{
				item.SetActive(false);
			}
			for (int i = 0; i < Mathf.Abs(offset); i++)
			{
				drawnArrows[i].SetActive(true);
				drawnArrows[i].GetComponent<Image>().color = offset < 0 ? upArrowColor : downArrowColor;
				drawnArrows[i].GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, offset < 0 ? 0 : 180);
			}
		}
	}

	public void SetError(bool errorPresent)
	{
		state = errorPresent ? ElementState.error : ElementState.noError;
		if (errorPresent)
		{
			// The 1.5 second timer drives the fade in UpdateColor.
			errorDecayTimer = new Timer(1.5f);
		}
		
         
	}

    void UpdateColor()
    {

        // An error fades from errorColor to unselectedColor over the timer. Once the timer is
        // finished, the state returns to noError on one frame and the normal colour is applied on
        // the next.
        if (state == ElementState.error)
        {
            if (errorDecayTimer.IsFinished())
            {
                state = ElementState.noError;
                return;
            }
            else
            {
                background.color = Color.Lerp(errorColor, unselectedColor, errorDecayTimer.GetPercentComplete());
                return;
			}
        }

        if (state == ElementState.noError)
        {
			// Flip mode has no moved colour. In move mode a moved item shows movedColor, except
			// while it sits under a different parent.
			if (settings.useFlipsNotMoves)
			{
				background.color = transform.parent == originalParent
				? unselectedColor
				: selectedColor;
			}
			else
			{
				if (transform.parent != originalParent)
				{
					background.color = selectedColor;
				}
				else if (hasBeenMoved)
				{
					background.color = movedColor;
				}
				else
				{
					background.color = unselectedColor;
				}
			}
        }

    }

	/// <summary>
	/// Coroutine: both labels turn bold, the roll-over animation starts after delayToStart, the
	/// back label returns to normal at once, and the front label returns to normal 2/speed seconds
	/// later.
	/// </summary>
	public IEnumerator AnimateChange(float delayToStart, float delayToUnColor, float speed)
	{

		GetComponent<Animation>()["RollOverTile2"].speed = speed;

		frontLabel.fontStyle = FontStyles.Bold;
		backLabel.fontStyle = FontStyles.Bold;
		yield return new WaitForSeconds(delayToStart);
		GetComponent<Animation>().Play("RollOverTile2");

		backLabel.fontStyle = FontStyles.Normal;
		yield return new WaitForSeconds(2f / speed);
		frontLabel.fontStyle = FontStyles.Normal;
	}

	void Update()
	{
		UpdateColor();
	}
}

public enum ElementState
{
	noError,
	error
}
