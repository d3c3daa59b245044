/*
 * Fades the alpha of a CanvasGroup, or of a text when there is no group, toward 0 or 1 over
 * duration seconds with DOTween. FadeIn and FadeOut start the tween and report its end through an
 * optional callback. The coroutine versions turn that callback into a flag they wait on. Each fade
 * and SetAlpha first kills the tween already running on the same target.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Fades a CanvasGroup, or a text when no group is set, between transparent and opaque. The
/// coroutine versions end when the fade is complete.
/// </summary>
public class UIFadeEffect : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private float duration = 1f;
    [SerializeField]
    private bool startHidden = false;

    private void Awake()
    {
        // With nothing assigned, a CanvasGroup on this object is used before a text, and a
        // CanvasGroup is added when neither exists, so later fades have a target.
        if (canvasGroup == null && text == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                text = GetComponent<TextMeshProUGUI>();
            }
            if (canvasGroup == null && text == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }

        if (startHidden)
        {
            SetAlpha(0f);
        }
    }

    public void FadeIn(Action onComplete = null)
    {
        Fade(1f, onComplete);
    }

    public void FadeOut(Action onComplete = null)
    {
        Fade(0f, onComplete);
    }

    public IEnumerator CoroutineFadeIn()
    {
        bool done = false;
        // With a zero duration the callback runs inside FadeIn, so the wait ends on its first
        // check.
        FadeIn(() => done = true);
        yield return new WaitUntil(() => done);
    }

    public IEnumerator CoroutineFadeOut()
    {
        bool done = false;
        FadeOut(() => done = true);
        yield return new WaitUntil(() => done);
    }

    public void SetAlpha(float alpha)
    {
        if (canvasGroup != null)
        {
            canvasGroup.DOKill();
            canvasGroup.alpha = alpha;
        }
        else if (text != null)
        {
            text.DOKill();
            text.alpha = alpha;
        }
    }

    private void Fade(float target, Action onComplete)
    {
        // Activating the object lets a fade on a hidden object show. Fading out leaves the object
        // active at alpha 0.
        gameObject.SetActive(true);
        Tween tween = null;
        if (canvasGroup != null)
        {
            canvasGroup.DOKill();
            tween = canvasGroup.DOFade(target, duration);
        }
        else if (text != null)
        {
            text.DOKill();
            tween = text.DOFade(target, duration);
        }

        // Without a target, or with a zero or negative duration, the new tween is dropped. The
        // target alpha is then set at once and the callback runs immediately.
        if (tween == null || duration <= 0f)
        {
            if (tween != null)
            {
                tween.Kill();
            }
            SetAlpha(target);
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }

        tween.OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }
}
