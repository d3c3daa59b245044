/*
 * Plays an intro text and then fades it out. Play turns the object on, starts the progressive text
 * and waits until that text reports it has ended. Fade runs the fader and hides the object once
 * the fader's callback fires. The playing flag is shared by Play, Fade, Skip and IsPlaying.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IntroductionText : MonoBehaviour
{
    public UIFadeEffect fader;
    public UIProgressiveFadingText introText;
    private bool playing;

    public bool Skip()
    {
        // Returns true when nothing is playing, so the caller can move on; otherwise it ends the
        // text early, stops coroutines started on this component and returns false.
        if (!playing) return true;
        
        introText.End();
        StopAllCoroutines();
        playing = false;
        return false;
    }

    public void End() { StopAllCoroutines(); }

    public IEnumerator Play()
    {
        playing = true;
        gameObject.SetActive(true);
        
        introText.Play();
        
        yield return new WaitUntil(() => introText.ended);
        
        playing = false;
    }

    public IEnumerator Fade()
    {
        bool faded = false;
        fader.FadeOut(() => faded = true);
        yield return new WaitUntil(() => faded);
        playing = false;
        gameObject.SetActive(false);
    }

    public bool IsPlaying()
    {
        return playing;
    }
}
