// Stand-in for Unity's Transform and RectTransform: positions add up along the parents (no parent
// rotation or scale); forward follows the euler angles (yaw about y, pitch about x).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        Vector3 local;
        Vector3 euler;

        public Vector3 localPosition
        {
            get => local;
            set => local = value;
        }

        public Vector3 position
        {
            get => parentT is null ? local : parentT.position + local;
            set => local = parentT is null ? value : value - parentT.position;
        }

        // Kept in [0, 360) as Unity reports them.
        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 localEulerAngles
        {
            // Here this is the world rotation whatever the parent, while Unity measures
            // localEulerAngles against the parent's rotation; they agree only for a root or an
            // unrotated parent.
            get => eulerAngles;
            set => eulerAngles = value;
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 forward
        {
            get
            {
                float pitch = euler.x * Mathf.Deg2Rad, yaw = euler.y * Mathf.Deg2Rad;
                return new Vector3(Mathf.Cos(pitch) * Mathf.Sin(yaw), -Mathf.Sin(pitch), Mathf.Cos(pitch) * Mathf.Cos(yaw));
            }
            set
            {
                Vector3 f = value.normalized;
                if (f == Vector3.zero)
                {
                    return;
                }
                eulerAngles = new Vector3(-Mathf.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
            }
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Attach(p, worldPositionStays);
            EngineLoop.AwakeTree(gameObject);
        }

        internal void Attach(Transform p, bool worldPositionStays)
        {
            p = p ? p : null;
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle + 0f; // + 0f turns -0 into 0
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

    }
}
