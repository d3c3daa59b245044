using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Pulsing marker over a node that stands out in the noosphere view: its scale swings between
    /// one and one plus pulseAmplitude, pulseSpeed times a second.
    /// </summary>
    public class HUDHighlightedNodeInNoosphere : MonoBehaviour
    {
        [SerializeField]
        private Vector3 offset = Vector3.zero;
        [SerializeField]
        private float pulseAmplitude = 0.15f;
        [SerializeField]
        private float pulseSpeed = 1f;

        private float time;

        private void Update()
        {
            time += Time.deltaTime;
            // Example: with speed 1 the scale is back to one every second, at its largest half-way.
            float pulse = (1f - Mathf.Cos(time * pulseSpeed * 2f * Mathf.PI)) * 0.5f;
            transform.localScale = Vector3.one * (1f + pulseAmplitude * pulse);
        }
    }
}
