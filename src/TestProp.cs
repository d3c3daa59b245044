using UnityEngine;

public class TestProp : MonoBehaviour
{
    [Range(0, 1)]
    public float nooSlider;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The name "Nooslider" is case-sensitive and must match the shader property exactly.
        GetComponent<MeshRenderer>().material.SetFloat("Nooslider", nooSlider);
    }
}
