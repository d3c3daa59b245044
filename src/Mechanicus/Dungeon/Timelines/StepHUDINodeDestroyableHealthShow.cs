using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the health bar of a node with its current values, for example while it is hit, and
    /// completes at once. The bar hides itself after the duration; a negative duration keeps it
    /// until StepHUDINodeDestroyableHealthHide. Showing it again restarts the duration.
    /// </summary>
    public class StepHUDINodeDestroyableHealthShow : StepItem<INodeDestroyable>
    {
        public const float DEFAULT_DURATION = 2f;

        /// <summary>
        /// The pending timed hide of each bar: a later show or hide replaces it.
        /// </summary>
        private static readonly Dictionary<HUDEntityLife, Coroutine> pendingHides = new Dictionary<HUDEntityLife, Coroutine>();

        private readonly float duration;

        public StepHUDINodeDestroyableHealthShow(INodeDestroyable nodeDestroyable, float duration = DEFAULT_DURATION) : base(nodeDestroyable)
        {
            this.duration = duration;
        }

        public override void Start()
        {
            HUDEntityLife hudEntityLife = StepHUDINodeDestroyableHealthRefresh.GetHud(item);
            if (hudEntityLife == null)
            {
                return;
            }

            CancelHide(hudEntityLife);
            hudEntityLife.Reveal();
            StepHUDINodeDestroyableHealthRefresh.Refresh(hudEntityLife, item, false);

            if (duration >= 0f)
            {
                pendingHides[hudEntityLife] = hudEntityLife.StartCoroutine(HideAfter(hudEntityLife, duration));
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        /// <summary>
        /// Drops the timed hide planned for the bar, if any.
        /// </summary>
        public static void CancelHide(HUDEntityLife hudEntityLife)
        {
            Coroutine coroutine;
            if (!pendingHides.TryGetValue(hudEntityLife, out coroutine))
            {
                return;
            }

            pendingHides.Remove(hudEntityLife);
            if (coroutine != null && hudEntityLife != null)
            {
                hudEntityLife.StopCoroutine(coroutine);
            }
        }

        private static IEnumerator HideAfter(HUDEntityLife hudEntityLife, float duration)
        {
            yield return new WaitForSeconds(duration);

            pendingHides.Remove(hudEntityLife);
            hudEntityLife.Hide();
        }

        public override string ToString()
        {
            return base.ToString() + " duration: " + duration;
        }
    }
}
