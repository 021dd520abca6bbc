// Stands in for the Unity engine: a transform hierarchy without scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Holds a pose relative to a parent, with no scale, unlike Unity's Transform. Setting parent
    /// also calls Host.Refresh, which Unity does not. GetEnumerator walks a copy of the children,
    /// so a child can be reparented during a loop.
    /// </summary>
    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world pose, as the engine does.
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                Host.Refresh();
            }
        }

        internal void Attach(Transform value) {
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null) {
                value.children.Add(this);
            }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 localEulerAngles {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void Translate(Vector3 translation) {
            position = position + rotation * translation;
        }

        public void LookAt(Transform target) {
            Vector3 d = target.position - position;
            float rad = 180.0f / System.MathF.PI;
            rotation = Quaternion.Euler(-System.MathF.Asin(d.y / d.magnitude) * rad, System.MathF.Atan2(d.x, d.z) * rad, 0.0f);
        }

        public IEnumerator GetEnumerator() {
            return children.ToArray().GetEnumerator();
        }
    }
}
