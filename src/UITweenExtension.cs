/*
 * Tweens the integer displayed by a UI Text from start to end over the given duration, using the
 * given ease, which defaults to linear.
 */
using DG.Tweening;
using UnityEngine.UI;

public static class UITweenExtension
{
    public static Tweener DOCount( this Text text, int start, int end, float duration, Ease ease = Ease.Linear )
    {
        return DOTween.To( () => { return start; }, (t) => { text.text = t.ToString(); }, end, duration ).SetEase( ease );
    }
}
