/*
 * Sets the global shadow distance while enabled; on disable it writes 40 rather than the value
 * that was there before.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ShadowQualityEdit : MonoBehaviour {
    public float shadowDistance;
    private float shadowDistanceDefault = 40;

	private void OnEnable()
    {
        QualitySettings.shadowDistance = shadowDistance;
    }

    private void OnDisable()
    {
        QualitySettings.shadowDistance = shadowDistanceDefault;
    }
}
