/*
 * Animated panel that presents a sector's banner, title and description, and reports confirmation
 * through a callback. SetupSector fills the content, and Setup stores the callback that
 * BtnValidate invokes, either from the button or when Escape is released while the window is open.
 * Opening adds the sector game context layer and scales and fades the panel in. Closing hides the
 * close button, fades and shrinks the panel, and removes the layer only after the shrink finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using System;
using System.Collections;
using DG.Tweening;
using Rewired;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    public class UIWindowSector : UIWindow
    {
        [SerializeField] private Image imgSectorBanner;
        [SerializeField] private TextMeshProUGUI txtSectorUnlockedTitle;
        [SerializeField] private TextMeshProUGUI txtSectorDescription;
        [SerializeField] private GameObject btnClose;

        private Action onCancel;
        private Action onValidate;

        CanvasGroup canvasGroup;

        public void Setup(Action onValidate)
        {
            this.onValidate = onValidate;
        }

        public void SetupSector(SectorConfig sector)
        {
            imgSectorBanner.sprite = sector.sectorBanner;
            txtSectorUnlockedTitle.text = I2LocalizationManager.TranslateAndFormat(sector.sectorTitle).ToUpper();
            txtSectorUnlockedTitle.color = sector.sectorColor;
            txtSectorDescription.text = I2LocalizationManager.TranslateAndFormat(sector.sectorDescription);

            btnClose.SetActive(true);
        }

        protected override void BeforeOpen()
        {
            GameContextSector instance = GameContext<GameContextSector>.Instance;
            GameContextSystem.AddLayer(instance, GameContextSystem.INDEX.MAIN);


            // The CanvasGroup is cached here and reused by BeforeClose, so that hook relies on
            // this one having run first.
            canvasGroup = GetComponent<CanvasGroup>();
            FmodExtensions.SafePlayOneShot(this.gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_Aparitions_PANNEAUX");

            // Scales from 0 to 1 over 0.3 s while alpha fades from 0 to 1 over 0.2 s after a 0.1 s
            // delay, so both end together at 0.3 s. The DOKill calls first stop any tween still
            // running on the same target.
            transform.localScale = Vector3.zero;
            transform.DOKill();
            transform.DOScale(Vector3.one, 0.3f);

            canvasGroup.alpha = 0;
            canvasGroup.DOKill();
            canvasGroup
                .DOFade(1f, 0.2f)
                .SetDelay(0.1f);
        }

        protected override void AfterOpen()
        {

        }

        protected override IEnumerator BeforeClose()
        {
            btnClose.SetActive(false);
            transform.DOKill();
            canvasGroup.DOKill();
            canvasGroup
                .DOFade(0f, 0.2f)
                .SetEase(Ease.InCirc);

            transform.DOKill();
            // The coroutine waits for the 0.5 s shrink to finish, so the context layer removed
            // below stays in place until the panel has vanished.
            yield return transform
            .DOScale(Vector3.zero, 0.5f)
            .WaitForCompletion();

            GameContextSystem.RemoveLayer(GameContext<GameContextSector>.Instance);
        }

        protected override void AfterClose()
        {

        }

        public void BtnValidate()
        {
            if (null != onValidate)
                onValidate();
        }

        private void Update()
        {
            if (!isOpened)
                return;


            if (Input.GetKeyUp(KeyCode.Escape))
            {
                FmodExtensions.SafePlayOneShot(this.gameObject, "event:/UI/UI_HUB/M_UI_Bouton_CLOSE_apres_Mission");
                BtnValidate();
            }
        }
    }
}
