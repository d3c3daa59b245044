/*
 * Plays a timed full-screen effect whose strength rises and then falls. Play copies the material
 * and starts currentDuration at 0. Update adds elapsed seconds until the count reaches duration,
 * then turns the component off, and OnDisable resets _Slider. Until then, OnRenderImage sends
 * _Slider as a triangle curve peaking halfway and Fade as the share of time elapsed, then drops
 * the material at the end.
 */
using ZenveVik.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.UI
{
    public class UIPostFXHurtNecron : MonoBehaviour, IUIElement
    {
        public bool alwaysActive;
        public Material material;

        private float currentDuration;
        private float duration;

        private void Update()
        {
            if (currentDuration < duration)
            {
                currentDuration += Time.deltaTime;
            }
            else
            {
                // Disabling here triggers OnDisable and stops further counting.
                enabled = false;
            }
        }

        private void OnDisable()
        {
            if (material != null)
            {
                material.SetFloat("_Slider", 0f);
            }
        }

        private void OnRenderImage(RenderTexture src, RenderTexture dst)
        {
            if (material != null)
            {
                // This path skips the timed values and keeps the material.
                if (alwaysActive)
                {
                    Graphics.Blit(src, dst, material);
                    return;
                }

                // Triangle curve 2 * (0.5 - |t - 0.5|), with t the elapsed share, so t of 0 or 1
                // gives 0, 0.25 gives 0.5 and 0.5 gives 1.
                float slider = Mathf.Abs((currentDuration / duration) - 0.5f) * -1.0f;
                slider += 0.5f;
                slider *= 2f;
                material.SetFloat("_Slider", slider);
                // Elapsed share of the run, e.g. 0.5 s of a 2 s run gives 0.25.
                material.SetFloat("Fade", currentDuration * (1 / duration));
                Graphics.Blit (src, dst, material);

                if (currentDuration >= duration)
                {
                    material = null;
                }
            }
            else
            {
                Graphics.Blit(src, dst);
            }
        }

        public void Play(Material material, float duration = 1.0f)
        {
            enabled = true;
            // A copy, so the floats set later do not touch the material asset that was passed in.
            this.material = Instantiate(material);
            this.duration = duration;
            currentDuration = 0f;
        }

        public void Initialize()
        {
            enabled = false;
            gameObject.SetActive(true);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}
