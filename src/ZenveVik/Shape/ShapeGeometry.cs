using UnityEngine;

namespace ZenveVik.Shape
{
	/// <summary>
	/// Mesh arrays of a shape: one colour and one uv per vertex, three indices per triangle.
	/// </summary>
	public class ShapeGeometry
	{
		public Vector3[] vertices;
		public Color[] colors;
		public Vector2[] uvs;
		public int[] triangles;

		public ShapeGeometry(int vertexCount, int triangleIndexCount)
		{
			vertices = new Vector3[vertexCount];
			colors = new Color[vertexCount];
			uvs = new Vector2[vertexCount];
			triangles = new int[triangleIndexCount];
		}
	}
}
