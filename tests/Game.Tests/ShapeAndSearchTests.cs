using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenveVik.Shape;
using ZenveVik.Utils.BFS;

namespace Game.Tests
{
    public class ShapeAndSearchTests : EngineTest
    {
        /// <summary>A square of the grid, joined to the squares beside it.</summary>
        private class Cell : IBFSNode<Cell>
        {
            public readonly Vector3 Position;
            public bool Walkable = true;
            public readonly HashSet<Cell> Neighbours = new HashSet<Cell>();

            public Cell(float x, float y, float z)
            {
                Position = new Vector3(x, y, z);
            }

            public Vector3 GetPosition()
            {
                return Position;
            }

            public HashSet<Cell> GetBFSConnectedNodes()
            {
                return Neighbours;
            }
        }

        /// <summary>Search over cells, set up like the game's BFSRoomTile; a cell may cover others.</summary>
        private class BFSCell : BFS<Cell>
        {
            public readonly Dictionary<Cell, List<Cell>> covered = new Dictionary<Cell, List<Cell>>();

            public BFSCell(Cell start) : base(start)
            {
            }

            protected override void Setup()
            {
            }

            protected override IEnumerable<Cell> GetAdditionnalNodes(BFSData<Cell> data)
            {
                if (covered.TryGetValue(data.node, out List<Cell> cells))
                    return cells;
                return Enumerable.Empty<Cell>();
            }
        }

        /// <summary>A width x depth grid of 4-connected cells one unit apart.</summary>
        private static Cell[,] Grid(int width, int depth)
        {
            Cell[,] grid = new Cell[width, depth];
            for (int x = 0; x < width; x++)
                for (int z = 0; z < depth; z++)
                    grid[x, z] = new Cell(x, 0, z);
            for (int x = 0; x < width; x++)
                for (int z = 0; z < depth; z++)
                {
                    if (x + 1 < width) Join(grid[x, z], grid[x + 1, z]);
                    if (z + 1 < depth) Join(grid[x, z], grid[x, z + 1]);
                }
            return grid;
        }

        private static void Join(Cell a, Cell b)
        {
            a.Neighbours.Add(b);
            b.Neighbours.Add(a);
        }

        private static List<Cell> PathTo(BFS<Cell> search, Cell destination)
        {
            List<Cell> path = new List<Cell>();
            for (BFSData<Cell> data = search.GetNodeData(destination); data != null; data = data.parentData)
                path.Insert(0, data.node);
            return path;
        }

        [Fact]
        public void GridSearchFindsTheSquaresInMoveRangeAndThePathAroundAWall()
        {
            Cell[,] grid = Grid(4, 3);
            grid[1, 0].Walkable = false;
            grid[1, 1].Walkable = false;
            // As the move-range callers do: a path-length limit, the start returned, unwalkable squares refused.
            BFSCell search = new BFSCell(grid[0, 0]) { distance = 4f, returnStart = true };
            search.AddConstraint(cell => !cell.Walkable);

            search.Calculate();

            Assert.Equal(new HashSet<Cell> { grid[0, 0], grid[0, 1], grid[0, 2], grid[1, 2], grid[2, 2] }, search.GetNodes());
            Assert.Equal(new[] { grid[0, 0], grid[0, 1], grid[0, 2], grid[1, 2], grid[2, 2] }, PathTo(search, grid[2, 2]));
            Assert.Equal(4f, search.GetNodeData(grid[2, 2]).totalDistance, 3);
            Assert.Equal(4, search.GetNodeData(grid[2, 2]).range);
        }

        [Fact]
        public void GridSearchMeasuresDistanceOnTheGroundAndKeepsASquareOnTheLimit()
        {
            Cell low = new Cell(0, 0, 0);
            Cell stair = new Cell(1, 3, 0);
            Cell top = new Cell(2, 6, 0);
            Cell beyond = new Cell(3, 6, 0);
            Join(low, stair);
            Join(stair, top);
            Join(top, beyond);
            BFSCell search = new BFSCell(low) { distance = 2f };

            search.Calculate();

            Assert.Equal(new HashSet<Cell> { stair, top }, search.GetNodes());
        }

        [Fact]
        public void GridSearchLetsSuperNodesPastConstraintsButNotPastTheRange()
        {
            Cell[,] grid = Grid(4, 1);
            BFSCell search = new BFSCell(grid[0, 0]) { range = 2 };
            search.AddConstraint(cell => true);
            search.superNodes.Add(grid[1, 0]);
            search.superNodes.Add(grid[2, 0]);
            search.superNodes.Add(grid[3, 0]);

            search.Calculate();

            Assert.Equal(new HashSet<Cell> { grid[1, 0], grid[2, 0] }, search.GetNodes());
        }

        [Fact]
        public void GridSearchListsCoveredSquaresOnlyAmongAllNodes()
        {
            Cell[,] grid = Grid(3, 2);
            BFSCell search = new BFSCell(grid[0, 0]) { range = 1 };
            search.covered[grid[1, 0]] = new List<Cell> { grid[2, 0], grid[0, 1] };

            search.Calculate();

            Assert.Equal(new HashSet<Cell> { grid[1, 0], grid[0, 1] }, search.GetNodes());
            Assert.Equal(new HashSet<Cell> { grid[1, 0], grid[0, 1], grid[2, 0] }, search.GetAllNodes());
            Assert.Same(grid[1, 0], search.GetNodeData(grid[2, 0]).node);
            Assert.Equal(new[] { grid[1, 0], grid[2, 0] }, search.GetNodeData(grid[1, 0]).nodes);
        }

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
            return new Vector2(v.x, v.z).magnitude;
        }

        [Fact]
        public void RingAndRectangleGiveTheirAreaRaysAndMesh()
        {
            ShapeRendererRing ring = Renderer<ShapeRendererRing>(("range", 3f), ("thickness", 1f), ("smoothness", 8));
            Mesh ringMesh = ring.GetComponent<MeshFilter>().mesh;

            Assert.Equal(16, ringMesh.vertices.Length);
            Assert.All(ringMesh.vertices.Take(8), v => Assert.Equal(3f, Flat(v), 3));
            Assert.All(ringMesh.vertices.Skip(8), v => Assert.Equal(2f, Flat(v), 3));
            Assert.Equal(new[] { 7, 15, 0, 0, 15, 8 }, ringMesh.triangles.Skip(42));

            IShapeRing ringData = new ShapeDataRing(Vector3.zero, 5f, 1f, 16);
            Vector3 center = new Vector3(1, 0, 1);
            Assert.True(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(4, 0, 0)));
            Assert.True(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(0, 0, 5)));
            Assert.False(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(3, 0, 0)));
            Assert.False(ShapeRing.InArea(ringData, center, Vector3.zero, center + new Vector3(5.1f, 0, 0)));

            ShapeRendererRectangle rectangle = Renderer<ShapeRendererRectangle>(("range", 4f), ("width", 2f));
            Vector3[] corners = rectangle.GetComponent<MeshFilter>().mesh.vertices;
            Assert.Equal(new[] { new Vector3(-1, 0, 1), new Vector3(-1, 0, 4), new Vector3(1, 0, 4), new Vector3(1, 0, 1) }, corners);

            rectangle.transform.position = new Vector3(10, 0, 0);
            Ray[] rays = new ShapeRectangle(new ShapeDataRectangle(Vector3.zero, 4f, 2f, 0f)).GetRays(rectangle.transform);
            // A width of 2 gives 3 segments: 4 rays a third of the width apart, both ends included.
            Assert.Equal(new[] { 9f, 9.667f, 10.333f, 11f }, rays.Select(r => (float)System.Math.Round(r.origin.x, 3)));
            Assert.All(rays, r => Assert.Equal(Vector3.forward, r.direction));
        }

        [Fact]
        public void ChangingTheRendererShapeRebuildsItsMesh()
        {
            ShapeRendererRing renderer = Renderer<ShapeRendererRing>(("range", 3f), ("thickness", 1f), ("smoothness", 8));
            ShapeRing shape = renderer.CreateShape(new ShapeDataRing(Vector3.zero, 6f, 1f, 4));

            shape.Thickness = 2f;

            Mesh mesh = renderer.GetComponent<MeshFilter>().mesh;
            Assert.Equal(8, mesh.vertices.Length);
            Assert.Equal(6f, Flat(mesh.vertices[0]), 3);
            Assert.Equal(4f, Flat(mesh.vertices[4]), 3);
        }

        [Fact]
        public void RectangleRaysTurnWithTheirTransform()
        {
            Transform holder = new GameObject("Holder").transform;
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
