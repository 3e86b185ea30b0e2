// Stand-in for the Unity engine's Transform and RectTransform: position, rotation and scale in a
// parent hierarchy. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public override Transform transform => this;
        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            List<Transform> tree = gameObject == null ? new List<Transform>() : new List<Transform>(Tree());
            List<bool> before = tree.ConvertAll(t => t.gameObject.activeInHierarchy);
            parentField?.children.Remove(this);
            parentField = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].gameObject.activeInHierarchy) tree[i].gameObject.ActivationChanged(!before[i]);
        }

        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
                foreach (Transform t in child.Tree())
                    yield return t;
        }

        internal Vector3 LossyScale => parentField == null ? localScale : Vector3.Scale(parentField.LossyScale, localScale);

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.position + parentField.rotation * Vector3.Scale(parentField.LossyScale, localPosition);
            set
            {
                if (parentField == null) { localPosition = value; return; }
                Vector3 scale = parentField.LossyScale;
                Vector3 local = Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
                localPosition = new Vector3(Div(local.x, scale.x), Div(local.y, scale.y), Div(local.z, scale.z));
            }
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.x == 0 && d.y == 0) return;
            // Turns only about z, so that transform.right points at the target in the xy plane,
            // and a target with the same x and y leaves the rotation unchanged. Unity's LookAt
            // instead turns forward, the z axis, toward the target.
            rotation = Quaternion.AngleAxis(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg, Vector3.forward);
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Read straight from localPosition, with no anchors or pivot, unlike Unity, where it
            // is the pivot's offset from the anchor reference point.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }

        /// <summary>Replaces the object's plain Transform, as the engine does when a RectTransform is added.</summary>
        internal void TakeOver(Transform old)
        {
            GameObject go = old.gameObject;
            CopyFrom(old);
            gameObject = go;
            name = go.name;
            go.components[go.components.IndexOf(old)] = this;
            go.transform = this;
            parentField = old.parentField;
            if (parentField != null) parentField.children[parentField.children.IndexOf(old)] = this;
            foreach (Transform child in old.children) { child.parentField = this; children.Add(child); }
            old.destroyed = true;
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
