/*
 * Shows a single time-passing caption that starts transparent. OnBegin waits for fadeTimePassing
 * to fade in and then holds three seconds, and OnEnd waits for the fade-out.
 */
using System.Collections;
using UnityEngine;
using TMPro;

namespace Mechanicus.Cutscenes
{
    public class IntroTimePassingFirstTime : SequenceClipIntroSequence
    {
        [SerializeField] TextMeshProUGUI txtTimePassing;
        [SerializeField] UIFadeEffect fadeTimePassing;

        protected override void OnInitialize()
        {
            txtTimePassing.color = new Color(1f, 1f, 1f, 0);
        }

        protected override IEnumerator OnBegin()
        {
            yield return fadeTimePassing.CoroutineFadeIn();
            yield return new WaitForSeconds(3f);
        }
        
        protected override IEnumerator OnEnd()
        {
            yield return fadeTimePassing.CoroutineFadeOut();
        }

        /// <summary>
        /// Only defers to the base class and adds no cleanup of its own.
        /// </summary>
        protected override void OnDestroyed()
        {
            base.OnDestroyed();
        }
    }
}
