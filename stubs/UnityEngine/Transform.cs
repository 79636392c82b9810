// Stands in for the Unity engine: a Transform's place in the scene, with no scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self = 1 }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        internal Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? parent.rotation.inverse * value : value; }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        /// <summary>
        /// relativeTo is ignored and the turn is always about local axes, which Unity does only for
        /// Space.Self.
        /// </summary>
        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self) =>
            localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);

        private Vector3 TransformPoint(Vector3 position) => rotation * position + this.position;

        public Vector3 InverseTransformPoint(Vector3 position) =>
            rotation.inverse * (position - this.position);

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.parent = null;
        }
    }
}
