/*
 * Writes one random 0–1 "_random" value straight into both assigned materials, so every object
 * using them gets it.
 */
using UnityEngine;

public class RandomMaterialValue2 : MonoBehaviour
{
    public Material mat1;
    public Material mat2;

    private float rand;

    private void Start()
    {
        rand = Random.Range(0f, 1f);
        mat1.SetFloat("_random", rand);
        mat2.SetFloat("_random", rand);
    }
}
