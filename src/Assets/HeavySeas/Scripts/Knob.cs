/*
 * Drives a draggable knob on a scaled ranking display. Vertical mouse drags become a rank through
 * ScaledRankingController; the rank is clamped to the min and max set by SetMinMaxRank and snapped
 * to that rank's height. Each frame a UI line is redrawn from the knob to its tile's left edge,
 * and the color and rank label are updated. Init must run after OnEnable and before the first
 * Update, since Update reads tile, line and scaledRankingController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;

[RequireComponent(typeof(MeshCollider))]
public class Knob : MonoBehaviour
{
    public float rank;
    private float minRank;
    private float maxRank;

    private float minPos;
    private float maxPos;

    public bool freezeY = false;
    public GameObject tile;
    public Vector2 lineOffset;
    public Vector3 tileOffset;

    private Vector3 screenPoint;
    private Vector3 originalWorldPoint;
    private Vector3 currentWorldPoint;

    private Vector3 offset;
    private ScaledRankingController scaledRankingController;

    public Color frozenColor;
    public Color selectedColor;
    public Color normalColor;
    private Image knobImage;

    private bool isDragging = false;
    private UILineRenderer line;
    private TMP_Text rankText;

    void OnEnable()
    {
        line = GetComponentInChildren<UILineRenderer>();
        rankText = GetComponentInChildren<TMP_Text>();
        knobImage = GetComponent<Image>();
    }

    public void Init(bool freeze, GameObject linkedObject, ScaledRankingController s)
    {
        freezeY = freeze;
        // Links to the child named Background of the given object, not to the object itself.
        tile = linkedObject.transform.Find("Background").gameObject;
        scaledRankingController = s;
        DrawLine();
    }

    public void SetMinMaxRank(float _minRank, float _maxRank)
    {
        maxRank = _maxRank;
        minRank = _minRank;
    }

    private void DrawLine()
    {
        Vector2[] points = new Vector2[2];
        points[0] = Vector2.zero + lineOffset;
        // The second point is the tile rect's left edge in world x at the tile's world y, plus
        // tileOffset, converted into the knob's local space.
        points[1] = transform.InverseTransformPoint(new Vector3(
            tile.transform.TransformPoint(
                new Vector3(tile.GetComponent<RectTransform>().rect.xMin, 0, 0)
            ).x,
            tile.transform.position.y,
            0
        ) + tileOffset);
        line.Points = points;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        DrawLine();
        UpdateColor();
        UpdateRankText();
    }

    private void UpdateRankText()
    {
        if (freezeY)
        {
            rankText.color = Color.white;
        }
        else
        {
            rankText.color = Color.black;
        }
        // Maps rank onto a 1..numItems label. Example: rank 0.5 with numItems 5 gives 0.5 × 4 + 1
        // = 3.0.
        rankText.text = $"{(rank * (scaledRankingController.numItems -1) + 1f):0.0}";
    }

    private void UpdateColor()
    {
        // The frozen color takes priority, so a frozen knob never shows the selected color even
        // while pressed.
        if (freezeY)
        {
            knobImage.color = frozenColor;
        }
        else if (isDragging)
        {
            knobImage.color = selectedColor;
        }
        else
        {
            knobImage.color = normalColor;
        }
    }

    void OnMouseDown()
    {
        
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        originalWorldPoint = gameObject.transform.position;
        // Keeps the pointer's offset from the knob's centre so the knob does not jump to the
        // cursor on the first drag frame.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
            new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        isDragging = true;
    }

    void OnMouseDrag()
    {

        if (freezeY)
        {
            return;
        }

        // Reuses the press-time screen x and depth, so only the mouse's vertical motion counts.
        Vector3 curScreenPoint = new Vector3(screenPoint.x, Input.mousePosition.y, screenPoint.z);
        currentWorldPoint = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        float newRank = scaledRankingController.GetScaledRank(currentWorldPoint);
        Debug.Log($"New rank: {newRank}");

        newRank = Mathf.Max(Mathf.Min(newRank, maxRank), minRank);
        Vector3 snappedTile = scaledRankingController.GetLocationFromRank(newRank);
        // Only y follows the snapped location; the two-argument constructor sets z to 0.
        transform.position = new Vector3(transform.position.x, snappedTile.y);


    }

    void OnMouseUp()
    {
        isDragging = false;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(originalWorldPoint, currentWorldPoint);
    }
}
