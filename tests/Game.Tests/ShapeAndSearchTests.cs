using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenveVik.Shape;

namespace Game.Tests
{
    public class ShapeAndSearchTests : EngineTest
    {
        /// <summary>
        /// The renderer stays inactive while its private fields are set, so it builds its mesh from
        /// them on SetActive(true).
        /// </summary>
        private static T Renderer<T>(params (string field, object value)[] fields) where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T renderer = go.AddComponent<T>();
            foreach ((string field, object value) in fields)
                renderer.Set(field, value);
            go.SetActive(true);
            return renderer;
        }

        private static float Flat(Vector3 v)
        {
            // This is the distance from the y axis on the ground plane, ignoring height.
            return new Vector2(v.x, v.z).magnitude;
        }

        [Fact]
        public void RingAndRectangleGiveTheirAreaRaysAndMesh()
        {
            ShapeRendererRing ring = Renderer<ShapeRendererRing>(("range", 3f), ("thickness", 1f), ("smoothness", 8));
            Mesh ringMesh = ring.GetComponent<MeshFilter>().mesh;

            // A smoothness of 8 gives 8 outer vertices at the range (3) and 8 inner ones at range
            // minus thickness (2).
            Assert.Equal(16, ringMesh.vertices.Length);
            Assert.All(ringMesh.vertices.Take(8), v => Assert.Equal(3f, Flat(v), 3));
            Assert.All(ringMesh.vertices.Skip(8), v => Assert.Equal(2f, Flat(v), 3));
            // Eight segments of 2 triangles give 48 indices. The last 6 close the ring, joining
            // vertices 7 and 15 back to 0 and 8.
            Assert.Equal(new[] { 7, 15, 0, 0, 15, 8 }, ringMesh.triangles.Skip(42));

            IShapeRing ringData = new ShapeDataRing(Vector3.zero, 5f, 1f, 16);
            Vector3 center = new Vector3(1, 0, 1);
            // With range 5 and thickness 1, a point is in the area only between 4 and 5 from the
            // center. So 3 falls in the hole and 5.1 falls beyond the ring.
            Assert.True(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(4, 0, 0)));
            Assert.True(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(0, 0, 5)));
            Assert.False(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(3, 0, 0)));
            Assert.False(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(5.1f, 0, 0)));

            ShapeRendererRectangle rectangle = Renderer<ShapeRendererRectangle>(("range", 4f), ("width", 2f));
            Vector3[] corners = rectangle.GetComponent<MeshFilter>().mesh.vertices;
            // The corners span x from -1 to 1 (half the width of 2 on each side) and z from 1 to
            // the range of 4.
            Assert.Equal(new[] { new Vector3(-1, 0, 1), new Vector3(-1, 0, 4), new Vector3(1, 0, 4), new Vector3(1, 0, 1) }, corners);

            rectangle.transform.position = new Vector3(10, 0, 0);
            // The rays come from the shape's own data, with the transform moved to x = 10, so they
            // span x from 9 to 11.
            Ray[] rays = new ShapeRectangle(new ShapeDataRectangle(Vector3.zero, 4f, 2f, 0f)).GetRays(rectangle.transform);
            // A width of 2 gives 3 segments: 4 rays a third of the width apart, both ends included.
            Assert.Equal(new[] { 9f, 9.667f, 10.333f, 11f }, rays.Select(r => (float)System.Math.Round(r.origin.x, 3)));
            Assert.All(rays, r => Assert.Equal(Vector3.forward, r.direction));
        }

        [Fact]
        public void ChangingTheRendererShapeRebuildsItsMesh()
        {
            ShapeRendererRing renderer = Renderer<ShapeRendererRing>(("range", 3f), ("thickness", 1f), ("smoothness", 8));
            // The new shape replaces the serialized one: range 6, thickness 1, smoothness 4.
            ShapeRing shape = renderer.CreateShape(new ShapeDataRing(Vector3.zero, 6f, 1f, 4));

            shape.Thickness = 2f;

            Mesh mesh = renderer.GetComponent<MeshFilter>().mesh;
            // Setting the thickness rebuilds the mesh: 4 outer vertices at 6 and 4 inner ones at 6
            // - 2 = 4.
            Assert.Equal(8, mesh.vertices.Length);
            Assert.Equal(6f, Flat(mesh.vertices[0]), 3);
            Assert.Equal(4f, Flat(mesh.vertices[4]), 3);
        }

        [Fact]
        public void RectangleRaysTurnWithTheirTransform()
        {
            Transform holder = new GameObject("Holder").transform;
            // A quarter turn about y maps the rectangle's width axis onto z and its forward onto
            // x. The rays then run from z = 1 to z = -1 and point along +x.
            holder.rotation = Quaternion.Euler(0, 90, 0);

            Ray[] rays = new ShapeRectangle(new ShapeDataRectangle(Vector3.zero, 4f, 2f, 0f)).GetRays(holder);

            Assert.Equal(0f, rays[0].origin.x, 3);
            Assert.Equal(1f, rays[0].origin.z, 3);
            Assert.Equal(-1f, rays[3].origin.z, 3);
            Assert.Equal(1f, rays[0].direction.x, 3);
            Assert.Equal(4, rays.Length);
        }
    }
}
