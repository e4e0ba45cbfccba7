// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform hierarchy with real position/rotation/scale math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void CopyFrom(Transform other) { localPosition = other.localPosition; localRotation = other.localRotation; localScale = other.localScale; }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (newParent == parentTransform) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) { newParent.children.Add(this); gameObject.sceneHandle = newParent.gameObject.sceneHandle; }
            if (worldPositionStays) { position = pos; rotation = rot; if (newParent != null) localScale = Vector3.Scale(scale, Inverse(newParent.lossyScale)); else localScale = scale; }
            if (!wasActive && gameObject.activeInHierarchy)
                foreach (GameObject g in gameObject.Descendants(false)) foreach (Component c in g.components.ToArray()) EngineHost.Awaken(c);
        }
        private static Vector3 Inverse(Vector3 v) { return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z); }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Scale(Inverse(lossyScale), Quaternion.Inverse(rotation) * (p - position)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(translation) : translation; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }

        public Transform Find(string path) {
            Transform current = this;
            foreach (string part in path.Split('/')) {
                Transform next = null;
                foreach (Transform c in current.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
        public Transform FindChild(string path) { return Find(path); }
        public bool IsChildOf(Transform other) { for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true; return false; }
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index) { if (parentTransform == null) return; parentTransform.children.Remove(this); parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
    }

    public sealed class RectTransform : Transform {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchoredPosition { get; set; }
        /// <summary>
        /// The setter keeps only x and y; Unity also sets the local z from the given value.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); } set { anchoredPosition = value; } }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// offsetMin and offsetMax are plain stored values here, not linked to anchors, pivot,
        /// sizeDelta or anchoredPosition as in Unity, where each is derived from the others.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// The rect comes from sizeDelta and pivot alone; Unity also adds the parent's size between
        /// anchorMin and anchorMax, so stretched anchors give a different size there.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size); }
        /// <summary>
        /// Only the size is set here, with the edge just picking the axis, and the inset is
        /// ignored; Unity also moves the anchors and position so the rect sits that far from the
        /// edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) { SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size); }
        public void GetWorldCorners(Vector3[] corners) {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
        public void GetLocalCorners(Vector3[] corners) {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax); corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
    }
}
