// Stand-in for UnityEngine.Transform and RectTransform: the parent/child hierarchy and plain position data.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 position
        {
            // Parents' scale and rotation are not applied: world position is the plain sum of
            // local positions, unlike Unity, and InverseTransformPoint likewise only subtracts.
            get => _parent == null ? m_LocalPosition : _parent.position + m_LocalPosition;
            set => m_LocalPosition = _parent == null ? value : value - _parent.position;
        }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        [SerializeField] Vector3 m_LocalEulerAngles;
        /// <summary>Kept as set; it turns nothing else here.</summary>
        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = value; }
        [SerializeField] Vector3 m_Forward = new Vector3(0, 0, 1);
        /// <summary>The way the object faces; no rotation is kept beyond it. A zero vector leaves it as it was.</summary>
        public Vector3 forward
        {
            get => m_Forward;
            set { if (value.magnitude > 1e-5f) m_Forward = value.normalized; }
        }
        public Vector3 lossyScale
        {
            get
            {
                var scale = m_LocalScale;
                if (_parent != null) scale.Scale(_parent.lossyScale);
                return scale;
            }
        }
        /// <summary>The local position under this transform that lands on the world position.</summary>
        public Vector3 InverseTransformPoint(Vector3 position) => position - this.position;
        public int childCount => children.Count;
        /// <summary>
        /// worldPositionStays is ignored: the local position is kept, so the world position shifts,
        /// unlike Unity's default.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (_parent == newParent) return;
            bool wasActive = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            else Runtime.roots.Remove(gameObject);
            _parent = newParent;
            if (_parent != null) _parent.children.Add(this);
            else Runtime.roots.Add(gameObject);
            if (wasActive != gameObject.activeInHierarchy) Lifecycle.activeChanged(gameObject, !wasActive);
            Lifecycle.parentChanged(gameObject);
        }
        /// <summary>Finds a descendant by a relative path ("a/b"), inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                if (part == "" || part == ".") continue;
                if (part == "..") { current = current._parent; }
                else current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_AnchorMin;
        [SerializeField] Vector2 m_AnchorMax;
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        /// <summary>
        /// Anchors and pivot are ignored: the rect is sizeDelta centred on the origin, unlike
        /// Unity.
        /// </summary>
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
    }
}
