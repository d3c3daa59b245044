/*
 * Gives this object's renderer its own random 0–1 "_random" value through a property block,
 * leaving the shared material unchanged.
 */
using UnityEngine;

public class RandomMaterialValue : MonoBehaviour
{
    private Material mat;

    private void Start()
    {
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        block.SetFloat("_random", Random.Range(0f, 1f));
        GetComponent<Renderer>().SetPropertyBlock(block);
    }
}
