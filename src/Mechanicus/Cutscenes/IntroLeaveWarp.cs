/*
 * Plays the last intro clip. On a black background, three localized lines appear two seconds
 * apart, each with its own sound. Then part2 is revealed as the background fades away, and finally
 * the screen returns to black while sounds and music fade out. Only the coordinates sound is kept
 * as an instance, in toStop, so it can be stopped later; the others are one-shots.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using ZenveVik.Utils.Fmod;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Cutscenes
{
    public class IntroLeaveWarp : SequenceClipIntroSequence
    {        
        [SerializeField] private GameObject part2;
        [SerializeField] private UIArkMechProgressiveTextMeshPro txtAnimated1;
        [SerializeField] private UIArkMechProgressiveTextMeshPro txtAnimated2;
        [SerializeField] private UIArkMechProgressiveTextMeshPro txtAnimated3;
        [SerializeField] private Image bg;
        [SerializeField] private Image fade;

        List<FmodEventInstance> toStop = new List<FmodEventInstance>();
        
        protected override void OnInitialize()
        {
            // Both images start fully transparent, and part2 and every text start hidden, so
            // nothing of this clip shows while earlier clips play.
            bg.color = new Color(0, 0, 0, 0);
            fade.color = new Color(0, 0, 0, 0);
            part2.SetActive(false);
            txtAnimated1.gameObject.SetActive(false);
            txtAnimated2.gameObject.SetActive(false);
            txtAnimated3.gameObject.SetActive(false);
        }

        protected override IEnumerator OnBegin()
        {
            bg.color = new Color(0, 0, 0, 1f);
            
            txtAnimated1.gameObject.SetActive(true);
            txtAnimated1.Launch(ScriptLocalization.Intro.Intro_Leave_Warp_Loc_1.ToUpper());
            gameObject.SafePlayOneShotAttached("event:/Cinematique_Warp/M_sfx_messageAvantWarp_Location_easternFringe");
            yield return new WaitForSeconds(2f);
            
            txtAnimated2.gameObject.SetActive(true);
            txtAnimated2.Launch(ScriptLocalization.Intro.Intro_Leave_Warp_Loc_2.ToUpper());
            gameObject.SafePlayOneShotAttached("event:/Cinematique_Warp/M_sfx_messageAvantWarp_PlanetSilvaTenebris");
            yield return new WaitForSeconds(2f);
            
            txtAnimated3.gameObject.SetActive(true);
            txtAnimated3.Launch(ScriptLocalization.Intro.Intro_Leave_Warp_Loc_3.ToUpper());
            FmodEventInstance coord = new FmodEventInstance("event:/Cinematique_Warp/M_sfx_messageAvantWarp_Coordinates_et_introCinematiqueWarp");
            coord.Start();
            toStop.Add(coord);
            yield return new WaitForSeconds(2f);

            gameObject.SafePlayOneShotAttached("event:/Cinematique_Warp/M_sfx_introCinematiqueWarp_PetitBoom");
            part2.gameObject.SetActive(true);
            // Timeline from the start of OnBegin: texts at 0, 2 and 4 s, part2 at 6 s, background
            // invisible and deactivated at 8 s, reactivated at 24 s and fully black at 30 s.
            bg.DOFade(0, 2f).OnComplete(() => bg.gameObject.SetActive(false));
            yield return new WaitForSeconds(18f);
            // The OnComplete above deactivated the background, so it has to be reactivated before
            // it can fade back in from alpha 0.
            bg.gameObject.SetActive(true);
            bg.DOFade(1f, 6f);
            
            // Three seconds into the six second fade to black, stopping of kept sounds and music
            // begins. The last wait lets the black fade complete before OnBegin returns.
            yield return new WaitForSeconds(3f);
            foreach (var e in toStop)
                e.Stop(2f);
            FmodConfig.StopMusic(6.0f);
            
            yield return new WaitForSeconds(3f);
        }

        protected override IEnumerator OnEnd()
        {
            yield break;
        }

        protected override void OnDestroyed()
        {
            base.OnDestroyed();
            // Repeats the stop here so destroying the clip partway through does not leave the
            // coordinates sound or the music running.
            foreach (var e in toStop)
                e.Stop(2f);
            FmodConfig.StopMusic(6.0f);
        }
    }
}
