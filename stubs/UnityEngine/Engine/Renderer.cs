// Stand-in for the engine's renderers (UnityEngine): Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer and MeshFilter; they keep their state and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        MaterialPropertyBlock propertyBlock;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>This renderer's own material: the first read replaces the shared one with a copy, as the engine does.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                propertyBlock = null;
                return;
            }
            propertyBlock = propertyBlock ?? new MaterialPropertyBlock();
            properties.CopyTo(propertyBlock);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public Transform[] bones { get; set; } = new Transform[0];

        public Transform rootBone { get; set; }
    }

    public class LineRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
