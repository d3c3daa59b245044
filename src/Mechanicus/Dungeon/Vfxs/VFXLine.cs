using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Effect drawn along a line of world points (a path, a border, an aim line). It stays shown
	/// until it is stopped or hidden; the points can be changed while it is shown. The effect sits
	/// on the first point, turned towards the second.
	/// </summary>
	public class VFXLine : VFX
	{
		/// <summary>
		/// When set, the last point joins back to the first.
		/// </summary>
		[SerializeField]
		private bool closed = false;

		private readonly List<Vector3> points = new List<Vector3>();

		public bool Closed
		{
			get { return closed; }
			set
			{
				closed = value;
				OnPathChanged();
			}
		}

		public override float GetDuration()
		{
			return 0f;
		}

		/// <summary>
		/// Length of the line, with the closing segment when closed.
		/// </summary>
		public float GetLength()
		{
			float length = 0f;
			for (int i = 1; i < points.Count; i++)
			{
				length += Vector3.Distance(points[i - 1], points[i]);
			}
			if (closed && points.Count > 2)
			{
				length += Vector3.Distance(points[points.Count - 1], points[0]);
			}
			return length;
		}

		/// <summary>
		/// The point at that distance along the line from its first point; past the end, the last
		/// point (or, when closed, around again).
		/// </summary>
		public Vector3 GetPointAt(float distance)
		{
			if (points.Count == 0)
			{
				return transform.position;
			}
			if (points.Count == 1)
			{
				return points[0];
			}

			float length = GetLength();
			if (closed && length > 0f)
			{
				distance = Mathf.Repeat(distance, length);
			}
			distance = Mathf.Max(0f, distance);

			int count = closed && points.Count > 2 ? points.Count + 1 : points.Count;
			for (int i = 1; i < count; i++)
			{
				Vector3 from = points[i - 1];
				Vector3 to = points[i % points.Count];
				float segment = Vector3.Distance(from, to);
				if (distance <= segment && segment > 0f)
				{
					return Vector3.Lerp(from, to, distance / segment);
				}
				distance -= segment;
			}
			return closed && points.Count > 2 ? points[0] : points[points.Count - 1];
		}

		protected override void OnPlay()
		{
			OnPathChanged();
		}

		/// <summary>
		/// Called when the points change while the line is shown, and when it starts.
		/// </summary>
		protected virtual void OnPathChanged()
		{
		}
	}
}
