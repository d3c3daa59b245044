using UnityEngine;

[ExecuteInEditMode]
public class ReplacementShader : MonoBehaviour
{
    public Shader replacementShader;

    private void OnEnable()
    {

        // With no shader assigned the camera keeps rendering normally.
        if (replacementShader != null)
        {
            // Only subshaders whose RenderType tag matches the original shader's are replaced.
            GetComponent<Camera>().SetReplacementShader(replacementShader, "RenderType");
        }
    }

    private void OnDisable()
    {
        // Runs in edit mode too, so disabling the component restores the camera in the editor.
        GetComponent<Camera>().ResetReplacementShader();
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
