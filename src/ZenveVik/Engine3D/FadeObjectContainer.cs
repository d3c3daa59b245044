using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ZenveVik.Engine3D
{
    /// <summary>
    /// Scenery piece that fades out while it stands between the camera and a followed object. Its
    /// renderers get the fade value through a property block: 1 when shown, fadedValue when hidden.
    /// Attached containers fade together with it. Show and Hide are called every frame, so asking
    /// again for the state it is going to does nothing.
    /// </summary>
    public class FadeObjectContainer : MonoBehaviour
    {
        public const string FADE_PROPERTY = "_Fade";

        [SerializeField]
        private List<FadeObjectContainer> attachedObjects = new List<FadeObjectContainer>();
        [SerializeField]
        private float fadedValue = 0.15f;

        private Renderer[] renderers;
        private MaterialPropertyBlock propertyBlock;
        private float value = 1f;
        private float target = 1f;
        private Tween tween;

        public IEnumerable<FadeObjectContainer> GetAttachedObjects()
        {
            foreach (FadeObjectContainer attached in attachedObjects)
            {
                if (attached != null && attached != this)
                {
                    yield return attached;
                }
            }
        }

        public void Show(float duration)
        {
            FadeTo(1f, duration);
        }

        public void Hide(float duration)
        {
            FadeTo(fadedValue, duration);
        }

        private void FadeTo(float newTarget, float duration)
        {
            if (Mathf.Approximately(target, newTarget))
            {
                return;
            }

            target = newTarget;
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }

            if (duration <= 0f)
            {
                Apply(newTarget);
                return;
            }

            tween = DOTween.To(() => value, Apply, newTarget, duration).OnComplete(() => tween = null);
        }

        private void Apply(float newValue)
        {
            value = newValue;
            if (renderers == null)
            {
                renderers = GetComponentsInChildren<Renderer>(true);
            }
            if (propertyBlock == null)
            {
                propertyBlock = new MaterialPropertyBlock();
            }

            propertyBlock.SetFloat(FADE_PROPERTY, newValue);
            foreach (Renderer fadeRenderer in renderers)
            {
                if (fadeRenderer != null)
                {
                    fadeRenderer.SetPropertyBlock(propertyBlock);
                }
            }
        }

        private void OnDestroy()
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
            }
        }
    }
}
