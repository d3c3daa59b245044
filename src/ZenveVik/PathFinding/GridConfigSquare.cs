using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.PathFinding
{
	/// <summary>
	/// Square cells laid on the XZ plane: top is +Z and right is +X. A cell has eight neighbours,
	/// the four sides and the four corners. The directions are shared by every square grid; the
	/// node size belongs to each config.
	/// </summary>
	public class GridConfigSquare : IGridConfig
	{
		public static readonly IGridNodeDirection top = new Direction(new Vector3(0f, 0f, 1f));
		public static readonly IGridNodeDirection topRight = new Direction(new Vector3(1f, 0f, 1f));
		public static readonly IGridNodeDirection right = new Direction(new Vector3(1f, 0f, 0f));
		public static readonly IGridNodeDirection bottomRight = new Direction(new Vector3(1f, 0f, -1f));
		public static readonly IGridNodeDirection bottom = new Direction(new Vector3(0f, 0f, -1f));
		public static readonly IGridNodeDirection bottomLeft = new Direction(new Vector3(-1f, 0f, -1f));
		public static readonly IGridNodeDirection left = new Direction(new Vector3(-1f, 0f, 0f));
		public static readonly IGridNodeDirection topLeft = new Direction(new Vector3(-1f, 0f, 1f));

		/// <summary>
		/// The sides first, then the corners, clockwise from top.
		/// </summary>
		private static readonly IGridNodeDirection[] directions =
		{
			top, right, bottom, left,
			topRight, bottomRight, bottomLeft, topLeft
		};

		private readonly float nodeSize;

		public GridConfigSquare() : this(1f)
		{
		}

		public GridConfigSquare(float nodeSize)
		{
			this.nodeSize = nodeSize > 0f ? nodeSize : 1f;
		}

		public IEnumerable<IGridNodeDirection> GetAvailableDirection()
		{
			return directions;
		}

		/// <summary>
		/// The direction closest to the way from one position to the other on the XZ plane; null
		/// when both stand at the same place.
		/// </summary>
		public IGridNodeDirection GetDirection(Vector3 from, Vector3 to)
		{
			Vector3 delta = to - from;
			delta.y = 0f;
			if (delta.sqrMagnitude < 0.0001f)
			{
				return null;
			}

			IGridNodeDirection best = null;
			float bestDot = float.MinValue;
			foreach (IGridNodeDirection direction in directions)
			{
				float dot = Vector3.Dot(direction.GetOffset().normalized, delta.normalized);
				if (dot > bestDot)
				{
					bestDot = dot;
					best = direction;
				}
			}
			return best;
		}

		public Vector3 GetNodeSize()
		{
			return new Vector3(nodeSize, 1f, nodeSize);
		}

		/// <summary>
		/// Cells in one world unit along each axis, at least 1.
		/// </summary>
		public int GetIndexResolution()
		{
			return Mathf.Max(1, Mathf.RoundToInt(1f / nodeSize));
		}

		/// <summary>
		/// One step on the grid; the angle is the turn around Y that faces the step, 0 facing +Z.
		/// </summary>
		private sealed class Direction : IGridNodeDirection
		{
			private readonly Vector3 offset;
			private readonly float angle;

			public Direction(Vector3 offset)
			{
				this.offset = offset;
				this.angle = Mathf.Repeat(Mathf.Atan2(offset.x, offset.z) * Mathf.Rad2Deg, 360f);
			}

			public Vector3 GetOffset()
			{
				return offset;
			}

			public float GetAngle()
			{
				return angle;
			}

			public override string ToString()
			{
				return "Direction " + offset;
			}
		}
	}
}
