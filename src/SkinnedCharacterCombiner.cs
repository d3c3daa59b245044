/*
 * Merges all child skinned meshes into one SkinnedMeshRenderer on this object at Start. It gathers
 * each mesh's bone weights and world-space combine data, then destroys the source objects. Bind
 * poses are built from the first renderer's bones, and the merged mesh gets a new Diffuse
 * material.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinnedCharacterCombiner : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {
        Vector3 worldPos = transform.position;
        // At the origin, the children's world matrices and the bind poses are measured relative to
        // this object, so the merged mesh lines up when the position is restored.
        transform.position = Vector3.zero;

        SkinnedMeshRenderer[] smr = GetComponentsInChildren<SkinnedMeshRenderer>();

        List<Transform> boneList = new List<Transform>();
        List<BoneWeight> myBoneList = new List<BoneWeight>();
        List<CombineInstance> ci = new List<CombineInstance>();

        // Only this renderer's bone list is used, so every child must share the same bones in the
        // same order; no children throws here.
        SkinnedMeshRenderer first = smr[0];

        for (int j = 0; j < smr.Length; j++)
        {
            BoneWeight[] bw = smr[j].sharedMesh.boneWeights;

            foreach (BoneWeight b in bw)
            {
                BoneWeight boneWeigth = b;
                myBoneList.Add(boneWeigth);
            }

            CombineInstance combineInstance = new CombineInstance();
            combineInstance.mesh = smr[j].sharedMesh;
            combineInstance.transform = smr[j].transform.localToWorldMatrix;

            ci.Add(combineInstance);

            // Destroy takes effect at end of frame, so the meshes and matrices read in this loop
            // stay valid for the rest of Start.
            Destroy(smr[j].gameObject);
        }

        Transform[] bo = first.bones;
        foreach (Transform transform in bo)
        {
            boneList.Add(transform);
        }

        List<Matrix4x4> bindpose = new List<Matrix4x4>();

        for (int i = 0; i < boneList.Count; i++)
        {
            // Each bind pose maps this object's space into the bone's space at the current pose,
            // taken as the rest pose.
            bindpose.Add(boneList[i].worldToLocalMatrix * transform.localToWorldMatrix);
        }

        SkinnedMeshRenderer skinnedMeshRenderer = gameObject.AddComponent<SkinnedMeshRenderer>();
        skinnedMeshRenderer.sharedMesh = new Mesh();
        // Merging into one submesh keeps vertices in the same order as myBoneList, so weight i
        // still belongs to vertex i.
        skinnedMeshRenderer.sharedMesh.CombineMeshes(ci.ToArray(), true, true);

        Material mat = new Material(Shader.Find("Diffuse"));
        skinnedMeshRenderer.sharedMaterial = mat;

        skinnedMeshRenderer.rootBone = boneList[0];
        skinnedMeshRenderer.bones = boneList.ToArray();
        skinnedMeshRenderer.sharedMesh.boneWeights = myBoneList.ToArray();
        skinnedMeshRenderer.sharedMesh.bindposes = bindpose.ToArray();
        skinnedMeshRenderer.sharedMesh.RecalculateBounds();

        transform.position = worldPos;
    }
}
