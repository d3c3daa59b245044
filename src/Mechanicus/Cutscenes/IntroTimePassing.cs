/*
 * Shows the time-passing caption. OnBegin waits for fadeTimePassing's fade-in and then holds three
 * seconds, and OnEnd waits for its fade-out.
 */
using System.Collections;
using UnityEngine;
using TMPro;

namespace Mechanicus.Cutscenes
{
    public class IntroTimePassing : SequenceClipIntroSequence
    {
        [SerializeField] TextMeshProUGUI txtTimePassingWarhammerTime;
        [SerializeField] TextMeshProUGUI txtTimePassing;
        [SerializeField] UIFadeEffect fadeTimePassingWarhammerTime;
        [SerializeField] UIFadeEffect fadeTimePassing;

        /// <summary>
        /// Both captions start white with alpha 0, so neither is visible before OnBegin runs.
        /// </summary>
        protected override void OnInitialize()
        {
            txtTimePassingWarhammerTime.color = new Color(1f, 1f, 1f, 0);
            txtTimePassing.color = new Color(1f, 1f, 1f, 0);
        }

        protected override IEnumerator OnBegin()
        {
            yield return fadeTimePassing.CoroutineFadeIn();
            // The three second hold counts from the end of the fade-in coroutine.
            yield return new WaitForSeconds(3f);
        }
        
        protected override IEnumerator OnEnd()
        {
            yield return fadeTimePassing.CoroutineFadeOut();
        }

        protected override void OnDestroyed()
        {
            base.OnDestroyed();
        }
    }
}
