/*
 * Rectangle shape on top of Shape: a flat quad in the XZ plane, turned RotationOffset degrees
 * about Y, plus a row of parallel rays across its width. The Width and RotationOffset setters call
 * NotifyShapeModification, and GetGeometry and GetRays both read those same fields.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
	public class ShapeRectangle : Shape
	{
		private float width;
		private float rotationOffset;

		public ShapeRectangle(IShapeRectangle data) : this(data.GetOffset(), data.GetWidth(), data.GetRange(), data.GetRotationOffset())
		{ }

		public ShapeRectangle(Vector3 offset, float width, float range, float rotationOffset)
		{
			this.Offset = offset;
			this.Range = range;
			this.RangeMax = range;
			this.Width = width;
			// Smoothness is the number of gaps between rays, one more than the whole part of the
			// width argument: width 3 gives Smoothness 4 and so five rays.
			this.Smoothness = (int)width + 1;
			this.RotationOffset = rotationOffset;
		}

		public float Width
		{
			get { return width; }
			set
			{
				if (value <= 0) return;
				width = value;
				NotifyShapeModification();
			}
		}

		public float RotationOffset
		{
			get { return rotationOffset; }
			set
			{
				// The C# remainder keeps the sign, so 370 becomes 10 but -30 stays -30 rather than
				// 330.
				rotationOffset = value % 360;
				NotifyShapeModification();
			}
		}

		override protected ShapeGeometry GetGeometry()
		{
			Debug.Log("Rectangle GetGeometry");
			ShapeGeometry geometry = new ShapeGeometry(4, 6);
			Vector3 forward = new Vector3(Mathf.Cos(rotationOffset * Mathf.Deg2Rad), 0, Mathf.Sin(rotationOffset * Mathf.Deg2Rad));
			Vector3 left = new Vector3(-forward.z, 0, forward.x);

			// At rotation 0 forward is +X and left is +Z; vertices 0 and 3 form the near edge one
			// unit out along left, 1 and 2 the far edge at Range, and the quad spans width centred
			// on Offset.
			geometry.vertices[0] = Offset - (width / 2 * forward) + (1f * left);
			geometry.vertices[1] = Offset - (width / 2 * forward) + (Range * left);
			geometry.vertices[2] = Offset + (width / 2 * forward) + (Range * left);
			geometry.vertices[3] = Offset + (width / 2 * forward) + (1f * left);

			geometry.colors[0] = Color.white;
			geometry.colors[1] = Color.white;
			geometry.colors[2] = Color.white;
			geometry.colors[3] = Color.white;

			geometry.uvs[0] = new Vector2(0, 0);
			geometry.uvs[1] = new Vector2(0, 1);
			geometry.uvs[2] = new Vector2(1, 1);
			geometry.uvs[3] = new Vector2(1, 0);

			geometry.triangles[0] = 2;
			geometry.triangles[1] = 0;
			geometry.triangles[2] = 1;
			geometry.triangles[3] = 3;
			geometry.triangles[4] = 0;
			geometry.triangles[5] = 2;

			return geometry;
		}

		override public Ray[] GetRays(Transform tr)
		{
			Ray[] rays = new Ray[Smoothness + 1];
			Vector3 forward = tr.rotation * new Vector3(Mathf.Cos(rotationOffset * Mathf.Deg2Rad), 0, Mathf.Sin(rotationOffset * Mathf.Deg2Rad));
			Vector3 right = new Vector3(-forward.z, 0, forward.x);
			float currentWidth = -width / 2;

			// Rays start at -width/2 and step width/Smoothness along forward: with width 3 and
			// Smoothness 4 they sit at -1.5, -0.75, 0, 0.75 and 1.5, all pointing the same
			// perpendicular way.
			for (int i = 0; i <= Smoothness; i++)
			{
				Vector3 pos = tr.position + Offset + currentWidth * forward;
				Vector3 dir = right.normalized * RangeMax;
				rays[i] = new Ray(pos, dir);
				currentWidth += (float)width / Smoothness;
			}
			return rays;
		}

		static public bool InArea(IShapeRectangle data, Vector3 center, Vector3 lookAt, Vector3 point)
		{
			return false;
		}

		public ShapeDataRectangle CreateData()
		{
			return new ShapeDataRectangle(Offset, Range, Width, RotationOffset);
		}
	}
}
