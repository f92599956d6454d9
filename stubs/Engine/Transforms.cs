// Stand-in for the engine's Transform and RectTransform: a 2D hierarchy where a world position is
// the parent's position plus the parent's scale times the local position, turned by the parent's
// z angle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Positions are turned only by the summed z angles of the parents, and x and y rotation are
    /// ignored, where Unity composes full 3D rotations; world angles here are plain sums of Euler
    /// angles.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localAngles;
        Vector3 localScl = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            // Only the world position is kept here; Unity's SetParent also keeps the world
            // rotation and scale, which this stub lets change with the new parent.
            Vector3 world = position;
            AttachTo(newParent);
            position = world;
        }

        internal void AttachTo(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                Engine.SetInScene(gameObject, newParent.gameObject.inScene);
            }
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = null;
        }

        internal void CopyLocalValues(Transform other)
        {
            localPos = other.localPos;
            localAngles = other.localAngles;
            localScl = other.localScl;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = value; } }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localAngles.x, localAngles.y, localAngles.z); }
            set { localAngles = value.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { Vector3 a = WorldAngles(); return Quaternion.Euler(a.x, a.y, a.z); }
            set { localAngles = value.eulerAngles - (parentTransform == null ? Vector3.zero : parentTransform.WorldAngles()); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        internal Vector3 WorldAngles()
        {
            return parentTransform == null ? localAngles : parentTransform.WorldAngles() + localAngles;
        }

        internal Vector3 WorldScale()
        {
            if (parentTransform == null) return localScl;
            Vector3 p = parentTransform.WorldScale();
            return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
        }

        /// <summary>From this transform's local space to world space.</summary>
        internal Vector3 TransformPoint(Vector3 local)
        {
            Vector3 s = WorldScale();
            Vector3 scaled = new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
            return position + Turn(scaled, WorldAngles().z);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 s = WorldScale();
            Vector3 v = Turn(world - position, -WorldAngles().z);
            return new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            if (degrees == 0) return v;
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    /// <summary>
    /// A UI transform. Anchors sit in the middle, so the anchored position is the local position.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Centred on the local origin as if the pivot were always in the middle, where Unity
        /// offsets the rect by the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }
}
