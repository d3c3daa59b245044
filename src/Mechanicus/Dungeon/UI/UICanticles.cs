/*
 * Canticle selection panel. Show clears the container, plays an appearance sound, and instantiates
 * one choose button per entry of the public canticles list, passing its index. Each button is
 * pushed into the container and plays its pop. Show then reveals the close button and fades the
 * background in. HideOtherCanticles hides the close button and every button except the chosen one,
 * while Leave and Hide only deactivate the object.
 */
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    public class UICanticles : MonoBehaviour, IUIElement
    {
        #region Editor
        [SerializeField] UICanticlesBtnChoose btnPrefab = null;
        [SerializeField] UIPrefabContainer canticleContainer = null;
        [SerializeField] UICanticlesBtnToggleVisibility btnClose = null;
        [SerializeField] private Image bg = null;
        #endregion

        #region UI
        bool isVisible = false;
        #endregion

        /// <summary>
        /// This list must be set before Show, which iterates it directly; a null list throws a
        /// NullReferenceException there.
        /// </summary>
        public List<Canticle> canticles = null;
        #region IUIElement
        public void Initialize()
        {
            gameObject.SetActive(false);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        public void Show()
        {
            canticleContainer.Clear();

            SoundLibrary.attached.SafePlayOneShotAttached("event:/UI/M_UI_apparition_Menu_Cantiques");
            gameObject.SetActive(true);

            // Indices follow list order starting at 0, so the third canticle is initialized with
            // index 2.
            int currentIndex = 0;

            foreach (Canticle canticle in canticles)
            {
                UICanticlesBtnChoose canticleBtn = Instantiate(btnPrefab, canticleContainer.transform);
                canticleBtn.Initialize(canticle, currentIndex);
                canticleContainer.Push(canticleBtn.transform);
                canticleBtn.Pop();
                currentIndex++;
            }

            btnClose.Show();

            isVisible = true;

            bg.DOKill();
            // Alpha is forced to 0 before fading to 0.7 over 0.5 seconds, so every Show replays
            // the fade from transparent even if a previous fade was unfinished.
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, 0);
            bg.DOFade(0.7f, 0.5f).SetEase(Ease.InSine);
        }

        public void HideOtherCanticles(UICanticlesBtnChoose btnCanticle)
        {
            btnClose.gameObject.SetActive(false);
            canticleContainer.OnEach<UICanticlesBtnChoose>(btn =>
            {
                if (btn != btnCanticle)
                {
                    btn.gameObject.SetActive(false);
                }
            });
        }

        public void Leave(bool instant)
        {
            isVisible = false;

            gameObject.SetActive(false);
        }
    }
}
