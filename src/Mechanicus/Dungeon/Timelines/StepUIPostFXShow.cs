using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Flashes a full-screen effect with the given material, fading out over the duration. The
    /// step blocks its layer for the duration, unless noWait is set, in which case it completes at
    /// once and the effect plays on by itself (as for the "forbidden" flash of a refused action).
    /// </summary>
    public class StepUIPostFXShow : Step
    {
        private readonly Material material;
        private readonly float duration;
        private readonly bool noWait;

        private float remaining;

        public StepUIPostFXShow(Material material, float duration = 1f, bool noWait = false)
        {
            this.material = material;
            this.duration = duration;
            this.noWait = noWait;
        }

        public override void Start()
        {
            remaining = duration;

            if (material == null)
            {
                remaining = 0f;
                return;
            }

            UIManager.GetUI<UIPostFX>().Play(material, duration);
        }

        public override bool Update(float deltaTime)
        {
            if (noWait)
            {
                return true;
            }

            remaining -= deltaTime;
            return remaining <= 0f;
        }

        public override void End()
        {
        }
    }
}
