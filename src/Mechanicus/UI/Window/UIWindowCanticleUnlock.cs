/*
 * Presents a newly unlocked canticle in a window. The card is filled from the canticle first.
 * Opening then animates the text and window in, writes the unlock requirement and current
 * progress, and pushes a context layer that closing removes. Populate must run before the window
 * opens, because BeforeOpen reads the canticle back from the card. Validation is handed to the
 * callback given to Setup.
 */
using System.Collections;
using UnityEngine;
using Mechanicus.Data.Canticles;
using DG.Tweening;
using TMPro;
using System;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI.Window
{
    /// <summary>
    /// Unlock Canticle window.
    /// </summary>
    public class UIWindowCanticleUnlock : UIWindow
    {
        public UICanticleCard uiCanticleCard;
        public GameObject prayerParticles;
        public TextMeshProUGUI unlockText;
        public TextMeshProUGUI canticleGoal;

        private Action onValidate;
        private CanvasGroup canvasGroup;

        public bool isLast;

        public void Setup( Action onValidate )
        {
            this.onValidate = onValidate;
        }

        public void Populate( Canticle canticle )
        {
            uiCanticleCard.Initialize( canticle );
        }

        protected override void BeforeOpen()
        {
            // The CanvasGroup is fetched here, and BeforeClose also uses it, so the window must be
            // opened before it is closed and must carry a CanvasGroup.
            canvasGroup = GetComponent<CanvasGroup>();

            unlockText.rectTransform.localScale = Vector3.zero;

            unlockText.rectTransform.DOScale( Vector3.one, 0.4f ).SetEase( Ease.OutExpo );
            unlockText.color = Color.clear;
            unlockText.DOColor( Color.white, 0.1f );

            gameObject.SafePlayOneShot( "event:/UI/M_UI_Validation_Choix_Cantiques_Avant_Fight" );

            // Scale and alpha start at zero. Killing running tweens first keeps a close animation
            // that is still playing from fighting this one. The fade starts after a 0.3 s delay,
            // just after the 0.2 s delayed scale-up.
            transform.localScale = Vector3.zero;
            transform.DOKill();
            transform.DOScale( Vector3.one, 0.3f ).SetDelay( 0.2f );

            canvasGroup.alpha = 0;
            canvasGroup.DOKill();
            canvasGroup.DOFade( 1.0f, 0.2f ).SetDelay( 0.3f );

            Canticle canticle = uiCanticleCard.GetCanticle();
            // Progress comes from the saved ark game stats. For example, 3 out of 5 gives the
            // requirement text followed by the progression string formatted with 3 and 5.
            int currentStat = canticle.unlockObjective.GetCurrentValue( Saves.SaveManager.Get().dataArk.gameStats );
            int unlockStat = canticle.unlockObjective.GetUnlockValue();

            canticleGoal.text = canticle.unlockObjective.GetUnlockRequirement();
            canticleGoal.text += " " + I2LocalizationManager.Format
                                (
                                    I2.Loc.ScriptLocalization.Canticle.CanticleProgression,
                                    currentStat,
                                    unlockStat
                                );

            GameContextSystem.AddLayer( GameContext< GameContextArkMissionCanticleUnlock >.Instance, GameContextSystem.INDEX.MAIN );
        }

        protected override void AfterOpen()
        {
            prayerParticles.SetActive( true );
        }

        protected override IEnumerator BeforeClose()
        {
            prayerParticles.SetActive( false );

            gameObject.SafePlayOneShot( "event:/UI/UI_HUB/M_UI_Bouton_CLOSE_apres_Mission" );

            canvasGroup.DOKill();
            canvasGroup.DOFade( 0.0f, 0.2f ).SetEase( Ease.InSine ).SetDelay( 0.2f );

            transform.DOKill();

            yield return transform.DOScale( Vector3.zero, 0.5f ).SetDelay( 0.2f ).WaitForCompletion();
        }

        protected override void AfterClose()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionCanticleUnlock>.Instance);
            // Removes the layer added in BeforeOpen. Only when isLast is set is the temporary
            // context layer removed as well.
            if (isLast)
                GameContextSystem.RemoveTemporaryLayer();
        }

        public void BtnValidate()
        {
            if( onValidate != null )
                onValidate();
        }
    }
}
