/*
 * Shows a UI image whose material value _Slider is tweened from 1 down to 0 over the given
 * seconds. Each time the object is enabled, it restarts the child particle system from a cleared
 * state. Initialize hides the object, so the effect appears only after Show.
 */
using ZenveVik.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.UI
{
    public class UIPostFXNecrons : MonoBehaviour, IUIElement
    {
        private ParticleSystem vfx;

        private void Start()
        {
        }

        private void OnEnable()
        {
            if (vfx == null)
            {
                // Looked up once and cached. If none is found, the search runs again at the next
                // enable.
                vfx = GetComponentInChildren<ParticleSystem>();
            }

            if (vfx != null)
            {
                // Clearing before Play drops particles left over from an earlier showing.
                vfx.Clear();
                vfx.Play();
            }
        }

        public void Show(float duration)
        {
            gameObject.SetActive(true);
            Material material = GetComponent<Image>().material;
            // Starts every showing at 1, whatever value a previous tween left.
            material.SetFloat("_Slider", 1.0f);

            // The getter reads the material each step, so DOTween moves _Slider from its current
            // value to 0 over duration seconds.
            DOTween.To(
                () =>
                {
                    return material.GetFloat("_Slider");
                },
                x =>
                {
                    material.SetFloat("_Slider", x);
                },
                0f,
                duration
            );
        }

        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
