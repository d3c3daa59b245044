using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays the battle transition effect with the given material over the duration, fading in,
    /// or out when reverse is set. The step blocks its layer until the effect has played, unless
    /// noWait is set, in which case it completes at once and the effect plays on by itself.
    /// </summary>
    public class StepUIPostFXMatrix : Step
    {
        private readonly Material material;
        private readonly float duration;
        private readonly bool reverse;
        private readonly bool noWait;

        private float remaining;

        public StepUIPostFXMatrix(Material material, float duration, bool reverse = false, bool noWait = false)
        {
            this.material = material;
            this.duration = duration;
            this.reverse = reverse;
            this.noWait = noWait;
        }

        public override void Start()
        {
            remaining = duration;

            // Without a material there is no effect to wait for.
            if (material == null)
            {
                remaining = 0f;
                return;
            }

            UIManager.GetUI<UIPostFXBattle>().Play(material, duration, reverse);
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

        public override string ToString()
        {
            return base.ToString() + " duration: " + duration + " reverse: " + reverse;
        }
    }
}
