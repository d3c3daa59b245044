/*
 * Draws every BoidBehaviour child with one instanced mesh and material. Calculate caches the
 * children and sizes a matching matrix array. Update then rebuilds each matrix from its child's
 * transform and issues a single DrawMeshInstanced call.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SchoolOfScarabs : MonoBehaviour
{
    public Mesh meshInstanced;
    public Material materialInstanced;
    private BoidBehaviour[] scarabs;
     private Matrix4x4[] matrices;

    void Awake()
    {
        Calculate();
    }

    /// <summary>
    /// Must run again after children are added or removed, since both arrays keep the count found
    /// here.
    /// </summary>
    public void Calculate()
    {
        scarabs = GetComponentsInChildren<BoidBehaviour>();
        matrices = new Matrix4x4[scarabs.GetLength(0)];
    }
    void Update()
    {

        for (int i = 0; i < scarabs.GetLength(0); i++)
        {
            BoidBehaviour b = scarabs[i];
            matrices[i] = Matrix4x4.TRS(b.transform.position, b.transform.rotation, b.transform.localScale);
        }

        Graphics.DrawMeshInstanced(meshInstanced, 0, materialInstanced, matrices, scarabs.GetLength(0));
    }
}
