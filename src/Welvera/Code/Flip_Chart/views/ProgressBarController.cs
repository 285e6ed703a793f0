using UnityEngine;

public class ProgressBarController : MonoBehaviour
{
    // The bar's fill: its width is the share of pages reached, of this object's own width
    public RectTransform fill;
    private int numPages;

    public void Init(int _numPages)
    {
        numPages = _numPages;
        UpdateProgress(-1);
    }

    public void UpdateProgress(int page)
    {
        float progress = numPages > 0 ? Mathf.Clamp01((page + 1) / (float)numPages) : 0f;
        float fullWidth = GetComponent<RectTransform>().rect.width;
        fill.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fullWidth * progress);
    }
}
