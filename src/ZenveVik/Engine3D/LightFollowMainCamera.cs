using UnityEngine;

namespace ZenveVik.Engine3D
{
    /// <summary>
    /// Holds lights that move with the main camera: each frame the object takes the camera's
    /// position, plus an offset, and its turn around the vertical axis, so the lights under it keep
    /// lighting what the camera looks at. The camera rig also sets their intensity from its zoom.
    /// </summary>
    public class LightFollowMainCamera : MonoBehaviour
    {
        [SerializeField]
        private Vector3 offset = Vector3.zero;

        [SerializeField]
        private bool followPosition = true;

        [SerializeField]
        private bool followRotation = true;

        private void LateUpdate()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }

            if (followPosition)
            {
                transform.position = camera.transform.position + offset;
            }

            if (followRotation)
            {
                transform.rotation = Quaternion.Euler(0f, camera.transform.eulerAngles.y, 0f);
            }
        }
    }
}
