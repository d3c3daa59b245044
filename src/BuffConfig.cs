/*
 * A ScriptableObject asset type with empty Start and Update methods.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "")]
public class BuffConfig : ScriptableObject
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
