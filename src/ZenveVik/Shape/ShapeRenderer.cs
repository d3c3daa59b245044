using System;
using UnityEngine;

namespace ZenveVik.Shape
{
	/// <summary>
	/// Creates its shape on Awake from its own serialized data and keeps the MeshFilter's mesh
	/// in step with the shape.
	/// </summary>
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public abstract class ShapeRenderer<T> : MonoBehaviour where T : Shape
	{
		private Mesh mesh;
		private T shape;

		protected abstract void AutoCreateShape();

		private void Awake()
		{
			AutoCreateShape();
		}

		/// <summary>
		/// Builds a T from data through T's constructor taking that kind of data.
		/// </summary>
		public T CreateShape(IShape data)
		{
			if (shape != null)
				shape.OnShapeModified -= OnShapeModified;
			shape = (T)Activator.CreateInstance(typeof(T), data);
			shape.OnShapeModified += OnShapeModified;

			if (mesh == null)
			{
				mesh = new Mesh();
				mesh.name = typeof(T).Name;
				GetComponent<MeshFilter>().mesh = mesh;
			}
			shape.UpdateMesh(mesh);
			return shape;
		}

		private void OnShapeModified(Shape modified)
		{
			modified.UpdateMesh(mesh);
		}
	}
}
