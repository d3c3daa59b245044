using UnityEngine;

/// <summary>
/// Holds no behaviour; Awake and the constructor are empty.
/// </summary>
public class InitCutscene : MonoBehaviour
{
    public InitCutscene()
    {
    }

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
    }
}
