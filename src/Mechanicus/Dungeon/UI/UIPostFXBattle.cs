/*
 * Plays a full-screen fade on the camera it sits on. Play copies the material and starts
 * currentDuration at duration. Update counts it down, and OnRenderImage gives the shader a Fade
 * value, flipped when reverse is set, until the count reaches 0. At that point the material is
 * dropped.
 */
using ZenveVik.Utils;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    public class UIPostFXBattle : MonoBehaviour, IUIElement
    {
        public Material material;

        private float currentDuration;
        private float duration;
        private bool reverse;

        private void Update()
        {
            if (currentDuration > 0)
            {
                // Falls by deltaTime / duration each frame. The component stays enabled after the
                // count ends.
                currentDuration -= Time.deltaTime / duration;
            }
        }

        private void OnRenderImage(RenderTexture src, RenderTexture dst)
        {
            if (material != null)
            {
                // With duration 1 and currentDuration 0.25, fade is 0.75, or 0.25 when reverse is
                // set.
                float fade = duration - currentDuration;
                fade = !reverse ? fade : 1.0f - fade;
                material.SetFloat("Fade", fade);
                Graphics.Blit(src, dst, material);

                if (currentDuration <= 0)
                {
                    material = null;
                }
            }
            else
            {
                // With no effect running, the frame is copied unchanged.
                Graphics.Blit(src, dst);
            }
        }

        public void Play(Material material, float duration, bool reverse)
        {
            // A copy, so setting Fade leaves the material asset that was passed in untouched.
            this.material = Instantiate(material);
            this.duration = duration;
            currentDuration = duration;
            this.reverse = reverse;
        }

        public void Initialize()
        {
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
