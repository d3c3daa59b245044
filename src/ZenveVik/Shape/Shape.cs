using System;
using UnityEngine;

namespace ZenveVik.Shape
{
	/// <summary>
	/// Base of the flat shapes: builds its geometry into a mesh and tells listeners when a value
	/// that changes the geometry is set.
	/// </summary>
	public abstract class Shape
	{
		private float range;
		private int smoothness;

		public event Action<Shape> OnShapeModified;

		public Vector3 Offset { get; set; }
		public float RangeMax { get; set; }

		public float Range
		{
			get { return range; }
			set
			{
				range = value;
				NotifyShapeModification();
			}
		}

		public int Smoothness
		{
			get { return smoothness; }
			set
			{
				smoothness = value;
				NotifyShapeModification();
			}
		}

		protected abstract ShapeGeometry GetGeometry();

		public abstract Ray[] GetRays(Transform tr);

		protected void NotifyShapeModification()
		{
			if (OnShapeModified != null)
				OnShapeModified(this);
		}

		public void UpdateMesh(Mesh mesh)
		{
			ShapeGeometry geometry = GetGeometry();
			mesh.Clear();
			mesh.vertices = geometry.vertices;
			mesh.colors = geometry.colors;
			mesh.uv = geometry.uvs;
			mesh.triangles = geometry.triangles;
			mesh.RecalculateBounds();
		}
	}
}
