/*
 * Plays three opening text pages in turn. For each page, OnBegin starts Play and waits until the
 * page stops playing. It then shows a click or press prompt, waits for input, fades the page and
 * pauses two seconds. OnUpdate reaches OnBegin only through canClickToContinue: while it is false
 * a press skips the playing page, and while it is true a press clears it. Music starts with the
 * clip, and a looping ambience follows after 52 seconds or in OnEnd.
 */
using System.Collections;
using DG.Tweening;
using I2.Loc;
using ZenveVik.Utils.Fmod;
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Libraries;
using TMPro;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Cutscenes
{
    public class IntroWarhammerText1 : SequenceClipIntroSequence
    {
        [SerializeField] IntroductionText w40kIntro1;
        [SerializeField] IntroductionText w40kIntro2;
        [SerializeField] IntroductionText w40kIntro3;
        [SerializeField] TextMeshProUGUI txtClicToContinue;
        [SerializeField] Image fade;
        /// <summary>
        /// True only while a prompt is up; set by OnBegin and cleared by OnUpdate on input and by
        /// OnEnd.
        /// </summary>
        bool canClickToContinue;
        /// <summary>
        /// Set once the delayed loop has started, so OnEnd does not start it a second time.
        /// </summary>
        bool introMusicLoopPlaying;
        
        protected override void OnInitialize()
        {
            fade.color = new Color(0, 0, 0, 0);
            // Keeps the prompt's colour but sets alpha 0, so the later one second DOFade to 1
            // fades it in from invisible.
            txtClicToContinue.color = new Color(txtClicToContinue.color.r, txtClicToContinue.color.g, txtClicToContinue.color.b, 0);
            w40kIntro1.gameObject.SetActive(false);
            w40kIntro2.gameObject.SetActive(false);
            w40kIntro3.gameObject.SetActive(false);
            txtClicToContinue.gameObject.SetActive(false);
            canClickToContinue = false;
            // These are static fields on SequenceClipIntroSequence, so the instances created here
            // are shared by every class deriving from it.
            SequenceClipIntroSequence.musicCinematicTxt = new FmodEventInstance("event:/Music/M_Music_Cinematique_TEXTE_intro_Empereur");
            SequenceClipIntroSequence.musicCinematicTxtLoop = new FmodEventInstance("event:/Ambiance/AMB_sfx_Menu_Intro");

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
        }

        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE obj)
        {
			// The argument is ignored and the current type is queried instead. A gamepad gets the
			// press prompt, and anything else gets the click prompt.
			if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                Debug.LogWarning(ScriptLocalization.DlcHeretek.PressToContinue + " : " + I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.PressToContinue));
                txtClicToContinue.text = I2LocalizationManager.Format(ScriptLocalization.DlcHeretek.PressToContinue);
            }
            else
            {
                Debug.LogWarning(ScriptLocalization.UI.ClickToContinue + " : " + I2LocalizationManager.Format(ScriptLocalization.UI.ClickToContinue));
                txtClicToContinue.text = I2LocalizationManager.Format(ScriptLocalization.UI.ClickToContinue);
            }
        }

        protected override IEnumerator OnBegin()
        {
            musicCinematicTxt.Start();
            StartCoroutine(DelaySoundLoop());
            
            w40kIntro1.gameObject.SetActive(true);
            w40kIntro1.StartCoroutine(w40kIntro1.Play());
            
            yield return new WaitUntil(() => !w40kIntro1.IsPlaying());
            
			// Refreshes the prompt text for the current controller before showing it, since the
			// controller may have changed while the page played.
			OnControllerTypeChange(ControllerManager.GetControllerType());
			txtClicToContinue.gameObject.SetActive(true);
            // Kills any tween still running on the prompt, such as the previous page's 0.3 s
            // fade-out, so it does not fight this fade-in.
            txtClicToContinue.DOKill();
            
            txtClicToContinue.DOFade(1f, 1f);
            canClickToContinue = true;

            // OnUpdate clears the flag on the next submit or left click, which releases this wait.
            yield return new WaitUntil(() => !canClickToContinue);

            txtClicToContinue.DOKill();
            txtClicToContinue.DOFade(0.0f, 0.3f);
            w40kIntro1.StartCoroutine(w40kIntro1.Fade());
            yield return new WaitForSeconds(2f);
            
            w40kIntro2.gameObject.SetActive(true);
            w40kIntro2.StartCoroutine(w40kIntro2.Play());
            
            yield return new WaitUntil(() => !w40kIntro2.IsPlaying());
            
            OnControllerTypeChange(ControllerManager.GetControllerType());
            txtClicToContinue.gameObject.SetActive(true);
            txtClicToContinue.DOKill();
            
            
            txtClicToContinue.DOFade(1f, 1f);
            canClickToContinue = true;

            yield return new WaitUntil(() => !canClickToContinue);
            
            txtClicToContinue.DOKill();
            txtClicToContinue.DOFade(0.0f, 0.3f);
            w40kIntro2.StartCoroutine(w40kIntro2.Fade());
            yield return new WaitForSeconds(2f);
            
            w40kIntro3.gameObject.SetActive(true);
            w40kIntro3.StartCoroutine(w40kIntro3.Play());
            
            yield return new WaitUntil(() => !w40kIntro3.IsPlaying());
            
            OnControllerTypeChange(ControllerManager.GetControllerType());
            txtClicToContinue.gameObject.SetActive(true);
            canClickToContinue = true;
            txtClicToContinue.DOKill();
            txtClicToContinue.DOFade(1f, 1f);

            yield return new WaitUntil(() => !canClickToContinue);
            txtClicToContinue.DOKill();
            txtClicToContinue.DOFade(0.0f, 0.3f);
            w40kIntro3.StartCoroutine(w40kIntro3.Fade());
            yield return new WaitForSeconds(2f);
        }

        IEnumerator DelaySoundLoop()
        {
            yield return new WaitForSeconds(52f);
            if(musicCinematicTxtLoop != null){
                introMusicLoopPlaying = true;
                musicCinematicTxtLoop.Start(6f);
            }
		}
        
        protected override void OnUpdate()
        {
            // Each branch returns, so one press either skips one playing page or dismisses a
            // prompt, never both. A press when no page reports IsPlaying and no prompt is up does
            // nothing.
            if (!canClickToContinue)
            {
                if (GetKeyUp() && w40kIntro1.IsPlaying()) { w40kIntro1.Skip(); return; }
                if (GetKeyUp() && w40kIntro2.IsPlaying()) { w40kIntro2.Skip(); return; }
                if (GetKeyUp() && w40kIntro3.IsPlaying()) { w40kIntro3.Skip(); return; }
                return;
            }
            if (GetKeyUp())
            {
                canClickToContinue = false;
            }
        }

        bool GetKeyUp()
        {
            // A left mouse release always counts; without a controller player, only the mouse is
            // read.
            if (Input.GetMouseButtonUp(0)) return true;
            if (ControllerManager.Player == null) return false;
            return ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.ACTION.SUBMIT));
        }
        
        /// <summary>
        /// The empty override means the base ManageSkip behaviour does not run for this clip; pages
        /// are skipped one at a time through OnUpdate instead.
        /// </summary>
        protected override void ManageSkip()
        {
        }

        protected override IEnumerator OnEnd()
        {
            // Clearing the flag first stops OnUpdate from treating further input as a prompt
            // dismissal while the clip closes.
            canClickToContinue = false;
            txtClicToContinue.gameObject.SetActive(false);
            yield return fade.DOFade(1f, 0.6f).WaitForCompletion();
            fade.color = new Color(0, 0, 0, 0);
            w40kIntro1.gameObject.SetActive(false);
            w40kIntro1.End();
            w40kIntro2.gameObject.SetActive(false);
            w40kIntro2.End();
            w40kIntro3.gameObject.SetActive(false);
            w40kIntro3.End();
            // If the clip ends before the 52 second delay, the loop is started here instead.
            if(!introMusicLoopPlaying)
                SequenceClipIntroSequence.musicCinematicTxtLoop.Start(2f);
        }

        protected override void OnDestroyed()
        {
            base.OnDestroyed();
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
        }
    }
}
