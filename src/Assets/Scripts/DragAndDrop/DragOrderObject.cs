using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragOrderObject : MonoBehaviour, IPointerEnterHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /* Always attached to same object as the DragOrderObjectContainer object, must have a parent of a Dragable Object Container
     * 
     */
    private ListController listController;
    private DragOrderContainer container;

    private GameObject overlayCopy;
    // Start is called before the first frame update
    void Start()
    {
        listController = GetComponentInParent<ListController>();
        container = GetComponentInParent<DragOrderContainer>();
        float height = GetComponent<RectTransform>().rect.height / 2;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        container.objectBeingDragged = gameObject;

    }

    public void OnDrag(PointerEventData data)
    {
        transform.position = new Vector3(transform.position.x, data.position.y, transform.position.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (container.objectBeingDragged == gameObject)
        {
            container.objectBeingDragged = null;
        }
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }
}
