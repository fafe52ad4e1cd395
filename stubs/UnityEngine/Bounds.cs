// Stand-in for UnityEngine.Bounds: the world box around a collider, known here by its center (nothing reads its size).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        internal Bounds(Vector3 center) => this.center = center;

        public Vector3 center { get; set; }
    }
}
