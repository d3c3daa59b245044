// Stand-in for the engine's Mesh, BoneWeight and CombineInstance (UnityEngine): mesh data kept as plain state, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];

        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];

        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Color[] colors { get; set; } = new Color[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public int[] triangles { get; set; } = new int[0];

        /// <summary>Empties the vertex and triangle data.</summary>
        public void Clear()
        {
            vertices = new Vector3[0];
            colors = new Color[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }

        /// <summary>Joins the sources into this mesh; their bone weights follow one another in source order.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<BoneWeight> weights = new List<BoneWeight>();
            foreach (CombineInstance instance in combine)
                if (instance.mesh != null)
                    weights.AddRange(instance.mesh.boneWeights);
            boneWeights = weights.ToArray();
        }

        /// <summary>The stand-in keeps no bounds, so there is nothing to measure.</summary>
        public void RecalculateBounds()
        {
        }
    }

    public struct BoneWeight
    {
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }

        public Matrix4x4 transform { get; set; }
    }
}
