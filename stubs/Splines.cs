// Stand-in for Unity's Splines package (UnityEngine.Splines) and Unity.Mathematics' float3: a spline of knots
// evaluated along its length, straight between the knots.
using System.Collections.Generic;
using Unity.Mathematics;

namespace Unity.Mathematics
{
    public struct float3
    {
        public float x, y, z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator UnityEngine.Vector3(float3 v) => new UnityEngine.Vector3(v.x, v.y, v.z);
        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);
    }
}

namespace UnityEngine.Splines
{
    public enum TangentMode { AutoSmooth, Linear, Mirrored, Continuous, Broken }

    public struct BezierKnot
    {
        public float3 Position;
        public BezierKnot(float3 position) { Position = position; }
    }

    public sealed class Spline
    {
        internal readonly List<BezierKnot> knots = new List<BezierKnot>();
        /// <summary>
        /// The tangent mode is ignored; Unity shapes a Bezier curve with it, while this stub moves
        /// straight from knot to knot.
        /// </summary>
        public void Add(BezierKnot item, TangentMode mode) => knots.Add(item);
    }

    public sealed class SplineContainer : MonoBehaviour
    {
        public Spline Spline { get; set; } = new Spline();
    }

    public static class SplineUtility
    {
        /** The point at the fraction t (clamped to 0..1) of the spline's length. */
        public static float3 EvaluatePosition(Spline spline, float t)
        {
            List<BezierKnot> knots = spline.knots;
            if (knots.Count == 1) return knots[0].Position;
            float length = 0;
            for (int i = 1; i < knots.Count; i++) length += Vector3.Distance(knots[i - 1].Position, knots[i].Position);
            float left = Mathf.Clamp01(t) * length;
            for (int i = 1; i < knots.Count; i++)
            {
                Vector3 from = knots[i - 1].Position;
                Vector3 to = knots[i].Position;
                float segment = Vector3.Distance(from, to);
                if (left <= segment || i == knots.Count - 1) return Vector3.Lerp(from, to, segment == 0 ? 0 : left / segment);
                left -= segment;
            }
            return default;
        }
    }
}
