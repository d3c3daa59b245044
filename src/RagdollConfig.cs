/*
 * Asset holding a ragdoll push strength and an explosion toggle.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Config/Ragdoll")]
public class RagdollConfig : ScriptableObject
{
    public float pushStrength;
    public bool useExplosion;
}
