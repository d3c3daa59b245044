using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Utils.Decals
{
    /// <summary>
    /// Cone area drawn as a wedge: centred on the object's forward axis, opening by angle degrees,
    /// reaching length units and rising height units from the ground. The mesh is rebuilt each time
    /// one of the three values changes.
    /// </summary>
    [RequireComponent(typeof(MeshFilter))]
    public class UnlitConeObject : MonoBehaviour
    {
        [SerializeField]
        private float angle = 60f;
        [SerializeField]
        private float length = 5f;
        [SerializeField]
        private float height = 1f;
        /// <summary>
        /// Arc segments per 10 degrees; at least one segment is always made.
        /// </summary>
        [SerializeField]
        private float segmentsPerTenDegrees = 1f;

        private Mesh mesh;

        public void SetAngle(float angle)
        {
            this.angle = Mathf.Clamp(angle, 0f, 360f);
            Build();
        }

        public void SetLength(float length)
        {
            this.length = Mathf.Max(0f, length);
            Build();
        }

        public void SetHeight(float height)
        {
            this.height = Mathf.Max(0f, height);
            Build();
        }

        private void Build()
        {
            MeshFilter meshFilter = GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                meshFilter = gameObject.AddComponent<MeshFilter>();
            }
            if (mesh == null)
            {
                mesh = new Mesh();
                mesh.name = "UnlitCone";
            }

            int segments = Mathf.Max(1, Mathf.CeilToInt(angle / 10f * segmentsPerTenDegrees));
            float halfAngle = angle * 0.5f * Mathf.Deg2Rad;

            List<Vector3> vertices = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();
            List<int> triangles = new List<int>();

            // 0 and 1: the apex at the bottom and at the top.
            vertices.Add(Vector3.zero);
            vertices.Add(new Vector3(0f, height, 0f));
            uv.Add(new Vector2(0.5f, 0f));
            uv.Add(new Vector2(0.5f, 0f));

            // Then one bottom and one top vertex for each point of the arc.
            for (int i = 0; i <= segments; i++)
            {
                float t = (float)i / segments;
                float a = -halfAngle + t * 2f * halfAngle;
                Vector3 direction = new Vector3(Mathf.Sin(a), 0f, Mathf.Cos(a)) * length;
                vertices.Add(direction);
                vertices.Add(direction + new Vector3(0f, height, 0f));
                uv.Add(new Vector2(t, 1f));
                uv.Add(new Vector2(t, 1f));
            }

            for (int i = 0; i < segments; i++)
            {
                int bottom = 2 + i * 2;
                int top = bottom + 1;
                int nextBottom = bottom + 2;
                int nextTop = bottom + 3;

                // Floor, facing down, and roof, facing up.
                triangles.Add(0); triangles.Add(nextBottom); triangles.Add(bottom);
                triangles.Add(1); triangles.Add(top); triangles.Add(nextTop);

                // Outer wall along the arc.
                triangles.Add(bottom); triangles.Add(nextBottom); triangles.Add(top);
                triangles.Add(top); triangles.Add(nextBottom); triangles.Add(nextTop);
            }

            if (angle < 360f)
            {
                int firstBottom = 2;
                int firstTop = 3;
                int lastBottom = 2 + segments * 2;
                int lastTop = lastBottom + 1;

                // The two flat sides from the apex to the ends of the arc.
                triangles.Add(0); triangles.Add(firstBottom); triangles.Add(1);
                triangles.Add(1); triangles.Add(firstBottom); triangles.Add(firstTop);
                triangles.Add(0); triangles.Add(1); triangles.Add(lastBottom);
                triangles.Add(1); triangles.Add(lastTop); triangles.Add(lastBottom);
            }

            mesh.Clear();
            mesh.vertices = vertices.ToArray();
            mesh.uv = uv.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateBounds();
            meshFilter.mesh = mesh;
        }
    }
}
