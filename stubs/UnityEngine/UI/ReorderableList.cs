// Stand-in for the ReorderableList component of Unity UI Extensions. Not the real library: a plain stand-in. It lives
// in namespace UnityEngine, not UnityEngine.UI.Extensions, because the callers also import the namespace
// UnityEngine.UI.Extensions.ReorderableList, and C# cannot hold a type and a namespace of one full name.
using System;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ReorderableList;

namespace UnityEngine
{
    // The list's elements are its own children. ReorderableListElement does the dragging.
    public class ReorderableList : MonoBehaviour
    {
        [Serializable]
        public class ReorderableListHandler : UnityEvent<ReorderableListEventStruct>
        {
        }

        public bool IsDraggable = true;
        public ReorderableListHandler OnElementDropped = new ReorderableListHandler();

        void LateUpdate()
        {
            Refresh();
        }

        // Gives each child a ReorderableListElement (as the real list does) and lays the active children out top to
        // bottom by sibling index, in this object's local space: the first child's top edge at the top of this rect,
        // each next one right below the one before (y decreasing, each child's height = sizeDelta.y * localScale.y),
        // centred horizontally in this rect.
        public void Refresh()
        {
            Rect area = ((RectTransform)transform).rect;
            float top = area.yMax;
            foreach (Transform child in transform)
            {
                if (child.GetComponent<ReorderableListElement>() == null)
                {
                    child.gameObject.AddComponent<ReorderableListElement>();
                }
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                RectTransform rt = (RectTransform)child;
                float width = rt.sizeDelta.x * rt.localScale.x;
                float height = rt.sizeDelta.y * rt.localScale.y;
                rt.localPosition = new Vector3(
                    area.center.x + (rt.pivot.x - 0.5f) * width,
                    top - (1f - rt.pivot.y) * height,
                    rt.localPosition.z);
                top -= height;
            }
        }
    }
}
