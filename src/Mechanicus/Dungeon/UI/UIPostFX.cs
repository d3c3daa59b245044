/*
 * Runs a timed full-screen image effect on the camera it sits on. Play copies the given material
 * and sets currentDuration to 1. Update lowers that value toward 0 over duration seconds, and
 * OnRenderImage passes it to the shader as _GlobalTime and Fade. When the value reaches 0, the
 * material is dropped and frames are copied unchanged. With alwaysActive set, the material is
 * applied with no timing.
 */
using ZenveVik.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Dungeon.UI
{
    public class UIPostFX : MonoBehaviour, IUIElement
    {
        public bool alwaysActive;
        public Material material;

        private float currentDuration;
        private float duration;

        private void Update()
        {
            if (currentDuration > 0)
            {
                // Dividing by duration makes currentDuration fall by 1 over duration seconds, e.g.
                // duration 2 from 1 gives about 0.5 per second.
                currentDuration -= Time.deltaTime / duration;
            }
            else
            {
                // Turning the component off stops Update and triggers OnDisable, which resets
                // _GlobalTime to 0.
                enabled = false;
            }
        }

        private void OnDisable()
        {
            if (material != null)
            {
                material.SetFloat("_GlobalTime", 0f);
            }
        }

        private void OnRenderImage(RenderTexture src, RenderTexture dst)
        {
            if (material != null)
            {
                // This path skips the timed values and the drop of the material.
                if (alwaysActive)
                {
                    Graphics.Blit(src, dst, material);
                    return;
                }

                material.SetFloat("_GlobalTime", currentDuration);
                material.SetFloat("Fade", currentDuration);
                Graphics.Blit (src, dst, material);

                // Once the count is spent, the next frames take the plain-copy branch.
                if (currentDuration <= 0)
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
            // Works on a copy, so setting floats does not change the material asset that was
            // passed in.
            this.material = Instantiate(material);
            this.duration = duration;
            currentDuration = 1.0f;
        }

        public void Initialize()
        {
            // Stays off until Play turns it on.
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
