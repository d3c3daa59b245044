// Stand-in for the tween engine's UI shortcut tweens (DG.Tweening, UI module): colour and alpha of a Graphic (Image,
// TextMeshProUGUI...), Image fill amount, CanvasGroup alpha.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color, x => target.color = x, endValue, duration, ValueMaths.Color);
        }

        /// <summary>Tweens only the alpha of the colour; the other channels stay as they are.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, ValueMaths.Float);
        }

        /// <summary>Adds the change towards endValue step by step, so it adds up with other colour tweens on the same Graphic.</summary>
        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            Color change = new Color(0f, 0f, 0f, 0f);
            float done = 0f;
            return ShortcutExtensions.MakeSteps(target, duration, () => change = endValue - target.color, null, (eased, loop) =>
            {
                target.color = target.color + change * (eased - done);
                done = eased;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration, ValueMaths.Float);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.alpha, x => target.alpha = x, endValue, duration, ValueMaths.Float);
        }
    }
}
