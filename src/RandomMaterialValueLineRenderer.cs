/*
 * Gives this LineRenderer its own random 0–1 "_random" shader value through a property block,
 * without editing the shared material.
 */
using UnityEngine;

public class RandomMaterialValueLineRenderer : MonoBehaviour
{
    private Material mat;
	
    private void Start()
    {
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        block.SetFloat("_random", Random.Range(0f, 1f));
        GetComponent<LineRenderer>().SetPropertyBlock(block);
    }
}
