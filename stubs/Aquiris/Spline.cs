// Working replacement for the studio framework's splines (com.aquiris.math.spline), written from this
// project's callers (src/PathPlayer.cs): a uniform Catmull-Rom curve through Vector3 points, sampled
// over t in 0..1 across all its segments, with the end points repeated for the end tangents.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.aquiris.math.spline
{
	public struct SplinePoint<T>
	{
		public T point;
		// Rate of change of point along t (0..1 over the whole curve).
		public T derivative;
	}

	public struct SplineSegment<T>
	{
		public T start;
		public T end;
	}

	// Only Vector3 points are supported, the one kind src/ uses.
	public class CatmullRom<T>
	{
		private const int COARSE_SAMPLES = 16;
		private const int REFINE_STEPS = 12;
		private readonly List<Vector3> _points;

		public CatmullRom(int p_capacity)
		{
			if (typeof(T) != typeof(Vector3))
			{
				throw new NotSupportedException("CatmullRom supports Vector3 points only");
			}
			_points = new List<Vector3>(Math.Max(p_capacity, 0));
		}

		public void Add(T p_point)
		{
			_points.Add((Vector3)(object)p_point);
		}

		#region Sampling
		public SplinePoint<T> Sample(float p_t)
		{
			int segments = _points.Count - 1;
			if (segments < 1)
			{
				return MakePoint(_points.Count == 1 ? _points[0] : Vector3.zero, Vector3.zero);
			}
			float scaled = Mathf.Clamp(p_t, 0f, 1f) * segments;
			int index = Math.Min((int)scaled, segments - 1);
			return SampleSegment(index, scaled - index);
		}

		private SplinePoint<T> SampleSegment(int p_index, float p_u)
		{
			Vector3 p0 = _points[Math.Max(p_index - 1, 0)];
			Vector3 p1 = _points[p_index];
			Vector3 p2 = _points[p_index + 1];
			Vector3 p3 = _points[Math.Min(p_index + 2, _points.Count - 1)];

			Vector3 c1 = p2 - p0;
			Vector3 c2 = p0 * 2f - p1 * 5f + p2 * 4f - p3;
			Vector3 c3 = p1 * 3f - p0 - p2 * 3f + p3;
			float u2 = p_u * p_u;
			Vector3 point = (p1 * 2f + c1 * p_u + c2 * u2 + c3 * (u2 * p_u)) * 0.5f;
			Vector3 derivative = (c1 + c2 * (2f * p_u) + c3 * (3f * u2)) * (0.5f * (_points.Count - 1));
			return MakePoint(point, derivative);
		}

		private static SplinePoint<T> MakePoint(Vector3 p_point, Vector3 p_derivative)
		{
			SplinePoint<T> result = new SplinePoint<T>();
			result.point = (T)(object)p_point;
			result.derivative = (T)(object)p_derivative;
			return result;
		}
		#endregion

		#region Nearest
		// Nearest point of the curve: a coarse search along each segment, refined by halving steps.
		public SplinePoint<T> Project(T p_position)
		{
			Vector3 position = (Vector3)(object)p_position;
			int segments = _points.Count - 1;
			if (segments < 1)
			{
				return Sample(0f);
			}
			int samples = segments * COARSE_SAMPLES;
			float bestT = 0f;
			float bestDistance = float.MaxValue;
			for (int i = 0; i <= samples; i++)
			{
				float t = (float)i / samples;
				float distance = DistanceSqr(t, position);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					bestT = t;
				}
			}
			float step = 1f / samples;
			for (int i = 0; i < REFINE_STEPS; i++)
			{
				step *= 0.5f;
				float before = Mathf.Clamp(bestT - step, 0f, 1f);
				float after = Mathf.Clamp(bestT + step, 0f, 1f);
				float distanceBefore = DistanceSqr(before, position);
				float distanceAfter = DistanceSqr(after, position);
				if (distanceBefore < bestDistance && distanceBefore <= distanceAfter)
				{
					bestT = before;
					bestDistance = distanceBefore;
				}
				else if (distanceAfter < bestDistance)
				{
					bestT = after;
					bestDistance = distanceAfter;
				}
			}
			return Sample(bestT);
		}

		private float DistanceSqr(float p_t, Vector3 p_position)
		{
			return ((Vector3)(object)Sample(p_t).point - p_position).sqrMagnitude;
		}

		// The pair of consecutive control points whose straight segment passes nearest the position.
		public SplineSegment<T> NearestSegment(T p_position)
		{
			Vector3 position = (Vector3)(object)p_position;
			SplineSegment<T> result = new SplineSegment<T>();
			if (_points.Count == 0)
			{
				return result;
			}
			int best = 0;
			float bestDistance = float.MaxValue;
			for (int i = 0; i < _points.Count - 1; i++)
			{
				Vector3 start = _points[i];
				Vector3 line = _points[i + 1] - start;
				float lengthSqr = line.sqrMagnitude;
				float along = lengthSqr > 0f ? Mathf.Clamp(Vector3.Dot(position - start, line) / lengthSqr, 0f, 1f) : 0f;
				float distance = (start + line * along - position).sqrMagnitude;
				if (distance <= bestDistance)
				{
					bestDistance = distance;
					best = i;
				}
			}
			result.start = (T)(object)_points[best];
			result.end = (T)(object)_points[Math.Min(best + 1, _points.Count - 1)];
			return result;
		}
		#endregion
	}
}
