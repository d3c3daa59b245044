using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Keeps a HUD element over a point of the world: each frame the target, a transform or a
    /// fixed position, is projected through the camera onto the container's canvas area. The
    /// element hides while its target is behind the camera.
    /// </summary>
    public class UIHud : MonoBehaviour
    {
        [SerializeField]
        private Vector3 worldOffset = Vector3.zero;

        private Transform targetTransform;
        private Vector3 targetPosition;
        private Camera hudCamera;
        private RectTransform area;
        private bool hiddenBehindCamera;

        public void Setup(object id, RectTransform area, Camera hudCamera)
        {
            this.area = area;
            this.hudCamera = hudCamera;
        }

        public void SetTarget(Transform target)
        {
            targetTransform = target;
            if (target != null)
            {
                targetPosition = target.position;
            }
            UpdatePosition();
        }

        public void SetTarget(Vector3 position)
        {
            targetTransform = null;
            targetPosition = position;
            UpdatePosition();
        }

        /// <summary>
        /// World point the element follows, offset included.
        /// </summary>
        public Vector3 GetWorldPosition()
        {
            Vector3 position = targetTransform != null ? targetTransform.position : targetPosition;
            return position + worldOffset;
        }

        private void LateUpdate()
        {
            UpdatePosition();
        }

        /// <summary>
        /// Viewport coordinates from 0 to 1 become anchored coordinates centred on the area. With a
        /// 1920-wide area, x = 0.75 gives 0.75 * 1920 - 960 = 480.
        /// </summary>
        public void UpdatePosition()
        {
            Camera cam = hudCamera != null ? hudCamera : Camera.main;
            RectTransform rectTransform = GetComponent<RectTransform>();
            if (cam == null || rectTransform == null)
            {
                return;
            }

            Vector3 viewport = cam.WorldToViewportPoint(GetWorldPosition());
            bool behind = viewport.z < 0f;
            if (behind != hiddenBehindCamera)
            {
                hiddenBehindCamera = behind;
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(!behind);
                }
            }

            Vector2 size = area != null ? area.sizeDelta : new Vector2(Screen.width, Screen.height);
            rectTransform.anchoredPosition = new Vector2(
                viewport.x * size.x - size.x * 0.5f,
                viewport.y * size.y - size.y * 0.5f);
        }
    }
}
