// Stand-in for the tween engine's shortcut tweens on Camera, Light and Material (DG.Tweening.ShortcutExtensions).
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return Make(target, () => target.fieldOfView, x => target.fieldOfView = x, endValue, duration, ValueMaths.Float);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return Make(target, () => target.intensity, x => target.intensity = x, endValue, duration, ValueMaths.Float);
        }

        /// <summary>Tweens a float property of the material.</summary>
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Make(target, () => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration, ValueMaths.Float);
        }
    }
}
