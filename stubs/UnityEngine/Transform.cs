// Stand-in for Unity's Transform and RectTransform. Not Unity: every transform is a RectTransform; rotation is
// kept but not applied to points (world = parent position + parent scale * local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = world; }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive && !gameObject.isAsset) { EngineLoop.PropagateActivation(gameObject, isActive); }
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.gameObject.name == part && !c.destroyed);
                if (current == null) { return null; }
            }
            return current;
        }

        /// <summary>
        /// A transform with no parent always gives 0 here, unlike Unity, which returns its index
        /// among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parent == null ? 0 : parent.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is here, while Unity reorders it among the scene's
            // root objects.
            if (parent == null) { return; }
            var siblings = parent.children;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(lossyScale, point); }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 d = point - position, s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetPositionAndRotation(Vector3 newPosition, Quaternion newRotation)
        {
            position = newPosition;
            rotation = newRotation;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in children.ToArray())
            {
                foreach (var t in child.SelfAndDescendants()) { yield return t; }
            }
        }

        internal virtual void CopyLayout(Transform source)
        {
            localPosition = source.localPosition;
            rotation = source.rotation;
            localScale = source.localScale;
        }
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            // Built from sizeDelta and pivot alone; Unity also adds the span between the anchors
            // in the parent's rect, so the two agree only when anchorMin equals anchorMax.
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            // Sets localPosition directly, ignoring the anchors that Unity measures from, and has
            // no getter, unlike Unity.
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) { sizeDelta.x = size; } else { sizeDelta.y = size; }
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(r.xMin, r.yMin, 0);
            corners[1] = TransformPoint(r.xMin, r.yMax, 0);
            corners[2] = TransformPoint(r.xMax, r.yMax, 0);
            corners[3] = TransformPoint(r.xMax, r.yMin, 0);
        }

        internal override void CopyLayout(Transform source)
        {
            base.CopyLayout(source);
            var r = (RectTransform)source;
            sizeDelta = r.sizeDelta;
            pivot = r.pivot;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
        }
    }
}
