// Stand-in for Unity UI (namespace UnityEngine.UI: Graphic, Image, Selectable, Button, Slider, ScrollRect,
// GraphicRaycaster). Not Unity: a plain stand-in that keeps the state the scripts set and draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Anything drawn on a canvas; its RectTransform is the area it covers (what the GraphicRaycaster hits).
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    // The host clicks a button with onClick.Invoke() (after checking interactable, as Unity's pointer click does).
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        protected float m_MaxValue = 1f;
        [SerializeField]
        protected float m_Value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float maxValue
        {
            set { m_MaxValue = value; Set(m_Value); }
        }

        // Setting the value clamps it to 0..maxValue and, when it changes, raises onValueChanged.
        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float newValue = input < 0f ? 0f : input > m_MaxValue ? m_MaxValue : input;
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }

    // Scrolling is not simulated: the scripts only switch it on and off (enabled).
    public class ScrollRect : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        // Appends the active, enabled Graphics under this object whose world rect holds the
        // pointer's position, topmost (later in hierarchy order) first.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Graphic[] graphics = GetComponentsInChildren<Graphic>();
            Vector3[] corners = new Vector3[4];
            Vector2 p = eventData.position;
            for (int i = graphics.Length - 1; i >= 0; i--)
            {
                Graphic graphic = graphics[i];
                if (!graphic.isActiveAndEnabled)
                {
                    continue;
                }
                ((RectTransform)graphic.transform).GetWorldCorners(corners);
                if (p.x >= Mathf.Min(corners[0].x, corners[2].x) && p.x <= Mathf.Max(corners[0].x, corners[2].x)
                    && p.y >= Mathf.Min(corners[0].y, corners[2].y) && p.y <= Mathf.Max(corners[0].y, corners[2].y))
                {
                    resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }
}
