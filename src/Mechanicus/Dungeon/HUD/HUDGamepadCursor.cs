using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// World cursor driven by the gamepad. MOVE shows the movement marker and ATTACK the target
    /// marker; the cursor glides to the point given to MoveTo.
    /// </summary>
    public class HUDGamepadCursor : MonoBehaviour
    {
        public enum STATE
        {
            MOVE,
            ATTACK
        }

        [SerializeField]
        private GameObject moveVisual;
        [SerializeField]
        private GameObject attackVisual;
        [SerializeField]
        private float smoothTime = 0.05f;

        private STATE state = STATE.MOVE;
        private Vector3 targetPosition;
        private Vector3 velocity;
        private bool hasTarget;

        /// <summary>
        /// A null state keeps the current one.
        /// </summary>
        public void SetState(STATE? state)
        {
            if (state.HasValue)
            {
                this.state = state.Value;
            }
            RefreshVisual();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            RefreshVisual();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The first move after the cursor was hidden places it at once instead of gliding.
        /// </summary>
        public void MoveTo(Vector3 position)
        {
            targetPosition = position;
            if (!hasTarget || !gameObject.activeInHierarchy)
            {
                transform.position = position;
                velocity = Vector3.zero;
            }
            hasTarget = true;
        }

        private void OnDisable()
        {
            hasTarget = false;
        }

        private void LateUpdate()
        {
            if (!hasTarget)
            {
                return;
            }

            transform.position = smoothTime > 0f
                ? Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime)
                : targetPosition;
        }

        private void RefreshVisual()
        {
            if (moveVisual != null)
            {
                moveVisual.SetActive(state == STATE.MOVE);
            }
            if (attackVisual != null)
            {
                attackVisual.SetActive(state == STATE.ATTACK);
            }
        }
    }
}
