using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using ZenveVik.Utils.Fmod;

namespace Mechanicus.Cutscenes
{
    /// <summary>
    /// Base of the clips of the introduction. The text music and its loop are static so that one
    /// clip can start them and a later clip fade them out.
    /// </summary>
    public abstract class SequenceClipIntroSequence : SequenceClip<IntroSequence>
    {
        /// <summary>
        /// Created by the first clip; stopped with a fade by the dialog clips.
        /// </summary>
        public static FmodEventInstance musicCinematicTxt;

        /// <summary>
        /// Ambience loop that follows the text music; stopped by the character dialog clip.
        /// </summary>
        public static FmodEventInstance musicCinematicTxtLoop;

        private const float TEXT_FADE_DURATION = 1f;
        private const float TEXT_READ_DURATION = 2f;

        /// <summary>
        /// Shows a text of the introduction in the centre of the screen: it fades in, stays to be
        /// read, fades out and is hidden again.
        /// </summary>
        protected IEnumerator DisplayTextCenter(TextMeshProUGUI text)
        {
            text.gameObject.SetActive(true);
            Color color = text.color;
            color.a = 0f;
            text.color = color;
            yield return text.DOFade(1f, TEXT_FADE_DURATION).WaitForCompletion();
            yield return new WaitForSeconds(TEXT_READ_DURATION);
            yield return text.DOFade(0f, TEXT_FADE_DURATION).WaitForCompletion();
            text.gameObject.SetActive(false);
        }

        /// <summary>
        /// Instances that no longer play are let go, so a replayed introduction builds new ones
        /// and a later clip does not stop a finished one again. Playing instances are kept for the
        /// clips that still fade them out.
        /// </summary>
        protected override void OnDestroyed()
        {
            if (musicCinematicTxt != null && !musicCinematicTxt.IsPlaying())
            {
                musicCinematicTxt = null;
            }

            if (musicCinematicTxtLoop != null && !musicCinematicTxtLoop.IsPlaying())
            {
                musicCinematicTxtLoop = null;
            }
        }
    }
}
