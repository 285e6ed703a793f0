// Stand-in for ReorderableListElement and ReorderableListEventStruct of Unity UI Extensions. Not the real library:
// a plain stand-in. ReorderableListElement stays in namespace UnityEngine.UI.Extensions, as in the real library
// (FlipChartController imports only that one); the event struct is in UnityEngine.UI.Extensions.ReorderableList,
// which ListController imports. The list itself is UnityEngine.ReorderableList (see stubs/UnityEngine/UI).
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions.ReorderableList;

namespace UnityEngine.UI.Extensions.ReorderableList
{
    public struct ReorderableListEventStruct
    {
        public GameObject DroppedObject;
    }
}

namespace UnityEngine.UI.Extensions
{
    // A drag on an element whose parent holds a draggable ReorderableList moves the element, while it is dragged,
    // to the sibling index under the pointer (by the pointer's y against the siblings' world rects, top to bottom);
    // when the drag ends the list raises OnElementDropped. On a list that is not draggable a drag does nothing.
    public class ReorderableListElement : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        global::UnityEngine.ReorderableList dragList;
        int fromIndex;

        public void OnBeginDrag(PointerEventData eventData)
        {
            global::UnityEngine.ReorderableList list = transform.parent == null
                ? null
                : transform.parent.GetComponent<global::UnityEngine.ReorderableList>();
            if (list == null || !list.isActiveAndEnabled || !list.IsDraggable)
            {
                return;
            }
            dragList = list;
            fromIndex = transform.GetSiblingIndex();
            OnDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (dragList == null)
            {
                return;
            }
            dragList.Refresh();
            int index = IndexUnder(eventData.position.y);
            if (index != transform.GetSiblingIndex())
            {
                transform.SetSiblingIndex(index);
                dragList.Refresh();
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (dragList == null)
            {
                return;
            }
            OnDrag(eventData);
            global::UnityEngine.ReorderableList list = dragList;
            dragList = null;
            list.OnElementDropped.Invoke(new ReorderableListEventStruct { DroppedObject = gameObject });
        }

        // Ends a drag in progress without dropping: the element goes back to where the drag began.
        public void MaybeCancelDrag()
        {
            if (dragList == null)
            {
                return;
            }
            transform.SetSiblingIndex(fromIndex);
            dragList.Refresh();
            dragList = null;
        }

        // The first active sibling, top to bottom, whose bottom edge is at or below y: the one under the pointer,
        // the top one when the pointer is above the list, the last one when it is below.
        int IndexUnder(float y)
        {
            Vector3[] corners = new Vector3[4];
            int index = transform.GetSiblingIndex();
            foreach (Transform sibling in transform.parent)
            {
                if (!sibling.gameObject.activeSelf)
                {
                    continue;
                }
                index = sibling.GetSiblingIndex();
                ((RectTransform)sibling).GetWorldCorners(corners);
                if (y >= corners[0].y)
                {
                    break;
                }
            }
            return index;
        }
    }
}
