using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Centroid (mean point) of a set of positions; the origin for an empty set.
/// </summary>
public static class VectorExtensions
{
	public static Vector3 FindCentroid(this IEnumerable<Vector3> points)
	{
		Vector3 sum = Vector3.zero;
		int count = 0;
		foreach (Vector3 point in points)
		{
			sum += point;
			count++;
		}
		return count == 0 ? Vector3.zero : sum / count;
	}

	public static Vector2 FindCentroid(this IEnumerable<Vector2> points)
	{
		Vector2 sum = Vector2.zero;
		int count = 0;
		foreach (Vector2 point in points)
		{
			sum += point;
			count++;
		}
		return count == 0 ? Vector2.zero : sum / count;
	}
}
