using UnityEngine;

namespace ZenveVik.Engine3D
{
    /// <summary>
    /// Trauma-based shake of the object it sits on, usually the camera. Each Shake adds trauma,
    /// capped at maxTrauma; the offset grows with the square of the trauma ratio and follows a
    /// smooth noise, and the trauma decays by decay per second. A blocking shake cannot be stacked:
    /// other shakes are ignored until it has died out. The offset is added after the frame's moves
    /// (LateUpdate) and taken off again before the next frame's (Update), so whatever else moves
    /// the object meanwhile (zoom, tweens) keeps its effect.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        [SerializeField]
        private float defaultTrauma = 1f;
        [SerializeField]
        private float maxTrauma = 3f;
        [SerializeField]
        private float decay = 3f;
        [SerializeField]
        private Vector3 maxPositionOffset = new Vector3(0.3f, 0.3f, 0f);
        [SerializeField]
        private Vector3 maxRotationOffset = new Vector3(1f, 1f, 2f);
        [SerializeField]
        private float frequency = 20f;

        private float trauma;
        private bool blocking;
        private float time;
        private float seed;
        private bool applied;
        private Vector3 appliedPosition;
        private Quaternion appliedRotation = Quaternion.identity;

        private void Awake()
        {
            // Taken from the instance rather than Random, so shaking never moves the game's random
            // sequence.
            seed = (GetInstanceID() & 0xFF) * 0.37f;
        }

        /// <summary>
        /// A trauma of zero or less uses defaultTrauma.
        /// </summary>
        public void Shake(float trauma = 0f)
        {
            if (blocking)
            {
                return;
            }

            AddTrauma(trauma);
        }

        public void ShakeBlock(float trauma = 0f)
        {
            if (blocking)
            {
                return;
            }

            AddTrauma(trauma);
            blocking = true;
        }

        public void Stop()
        {
            trauma = 0f;
            blocking = false;
            Restore();
        }

        private void AddTrauma(float value)
        {
            if (value <= 0f)
            {
                value = defaultTrauma;
            }

            trauma = Mathf.Min(maxTrauma, trauma + value);
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            Restore();
        }

        private void LateUpdate()
        {
            if (trauma <= 0f)
            {
                return;
            }

            time += Time.deltaTime;
            float ratio = maxTrauma > 0f ? trauma / maxTrauma : 0f;
            float shake = ratio * ratio;

            Vector3 position = new Vector3(
                maxPositionOffset.x * shake * Noise(0f),
                maxPositionOffset.y * shake * Noise(1f),
                maxPositionOffset.z * shake * Noise(2f));
            Vector3 rotation = new Vector3(
                maxRotationOffset.x * shake * Noise(3f),
                maxRotationOffset.y * shake * Noise(4f),
                maxRotationOffset.z * shake * Noise(5f));

            Restore();
            appliedPosition = position;
            appliedRotation = Quaternion.Euler(rotation);
            transform.localPosition += appliedPosition;
            transform.localRotation = transform.localRotation * appliedRotation;
            applied = true;

            trauma = Mathf.Max(0f, trauma - decay * Time.deltaTime);
            if (trauma <= 0f)
            {
                blocking = false;
                Restore();
            }
        }

        /// <summary>
        /// Smooth noise in -1..1, one channel per axis.
        /// </summary>
        private float Noise(float channel)
        {
            return Mathf.PerlinNoise(seed + channel * 10f, time * frequency) * 2f - 1f;
        }

        private void Restore()
        {
            if (!applied)
            {
                return;
            }

            transform.localPosition -= appliedPosition;
            transform.localRotation = transform.localRotation * Quaternion.Inverse(appliedRotation);
            applied = false;
        }
    }
}
