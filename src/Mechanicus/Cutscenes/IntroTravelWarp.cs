/*
 * Plays the warp travel clip. Two centred texts show on black, then the background fades out, and
 * the camera shaker and warp ambience start. Seventeen log panels then fly in from the centre at a
 * quickening pace, each with a shake, and the screen fades back to black for a final text.
 * OnInitialize hides everything, and OnEnd stops the ambience, fades to black and hides the same
 * objects again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Libraries;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Cutscenes
{
    public class IntroTravelWarp : SequenceClipIntroSequence
    {
        [SerializeField] GameObject part1;
        
        [SerializeField] TextMeshProUGUI txtSyncShip;
        [SerializeField] TextMeshProUGUI txtStateTravel;
        [SerializeField] TextMeshProUGUI txtLeave;
        [SerializeField] Image bg;
        [SerializeField] Image fade;

        [SerializeField] ZenveVik.Engine3D.CameraShake gameCameraShaker;
        FmodEventInstance ambWarp;
        
        [SerializeField] List<Transform> trLogContainers;
        [SerializeField] GameObject logsContainer;

        protected override void OnInitialize()
        {
            bg.color = new Color(0, 0, 0, 0);
            fade.color = new Color(0, 0, 0, 0);
            // The ambience instance is created once here, started in OnBegin and stopped in OnEnd.
            ambWarp = new FmodEventInstance("event:/Ambiance/M_Amb_Cinématique_WARP_OneShot");
            
            part1.SetActive(false);
            txtSyncShip.gameObject.SetActive(false);
            txtStateTravel.gameObject.SetActive(false);
            txtLeave.gameObject.SetActive(false);
            foreach (var t in trLogContainers)
                t.gameObject.SetActive(false);
            // Spawn reads this list by index, so the order Shuffle leaves here decides which log
            // appears at each step.
            trLogContainers.Shuffle();
        }
        
        protected override IEnumerator OnBegin()
        {
            part1.SetActive(true);
            bg.color = new Color(0, 0, 0, 1f);
            
            gameObject.SafePlayOneShot("event:/UI/UI_SFX_cinematique_02");
            FmodConfig.StartMusic(AssetLibrary.Get<ArkSoundLibrary>().musicIntro, 3f);
            
            yield return StartCoroutine(DisplayTextCenter(txtSyncShip));
            
            gameObject.SafePlayOneShot("event:/UI/UI_SFX_cinematique_03");
            yield return StartCoroutine(DisplayTextCenter(txtStateTravel));
            
            bg.DOFade(0, 0.25f).OnComplete(() =>
            {
                fade.gameObject.SetActive(false);
            });

            gameCameraShaker.gameObject.SetActive(true);
            ambWarp.Start();
            
            yield return new WaitForSeconds(1f);
            
            logsContainer.SetActive(true);

            // Needs at least 17 entries in trLogContainers. Pauses are 1 s after logs 0-2, 0.5 s
            // after 3-5, 0.25 s after 6-8 and 0.1 s after 9-16. That gives about 6 s of pauses
            // plus 17 quarter-second moves, roughly 10 s in all.
            for (var i = 0; i < 17; i++)
            {
                yield return StartCoroutine(Spawn(i));
                // The int overload of Random.Range excludes its upper bound, so the shake strength
                // is 1, 2 or 3.
                gameCameraShaker.Shake(Random.Range(1,4));

                if (i < 3)
                    yield return new WaitForSeconds(1f);
                else if (i < 6)
                    yield return new WaitForSeconds(.5f);
                else if (i < 9)
                    yield return new WaitForSeconds(.25f);
                else
                    yield return new WaitForSeconds(.1f);
            }
            gameCameraShaker.gameObject.SetActive(false);
            logsContainer.SetActive(false);
            bg.gameObject.SetActive(true);
            bg.DOFade(1f, 1f);
            
            yield return new WaitForSeconds(1f);
            gameObject.SafePlayOneShot("event:/UI/UI_SFX_cinematique_04");
            yield return StartCoroutine(DisplayTextCenter(txtLeave));
        }

        IEnumerator Spawn(int i)
        {
            Transform trLog = trLogContainers[i];
            trLog.gameObject.SetActive(true);
            IntroTravelWarpLog log = trLog.GetComponent<IntroTravelWarpLog>();
            // A panel without an IntroTravelWarpLog still appears, only without a sound.
            if (log != null)
            {
                log.gameObject.SafePlayOneShotAttached(log.fmodEvent);
            }
            // The panel's placed position is saved as the tween target. The panel is snapped to
            // its parent's origin and moves back out over 0.25 s, which the caller waits for.
            Vector3 position = trLog.localPosition;
            trLog.localPosition = Vector3.zero;
            trLog.GetComponentInChildren<TextMeshProUGUI>().color = Color.red;
            	
            // Yoyo with -1 loops forever, pulsing the red text between alpha 1 and 0.5 every
            // quarter second.
            trLog.GetComponentInChildren<TextMeshProUGUI>().DOFade(0.5f, 0.25f).SetLoops(-1, LoopType.Yoyo);
            
            yield return trLog.DOLocalMove(position, 0.25f).WaitForCompletion();
        }

        protected override IEnumerator OnEnd()
        {
            ambWarp.Stop();
           
			part1.gameObject.SetActive(false);
            // The resets below run only once the overlay is fully black; the overlay is then
            // returned to alpha 0.
            yield return fade.DOFade(1f, 0.5f).WaitForCompletion();
            
			fade.color = new Color(0, 0, 0, 0);
            bg.color = new Color(0, 0, 0, 0);

            part1.SetActive(false);
            foreach (var t in trLogContainers)
                t.gameObject.SetActive(false);
            txtSyncShip.gameObject.SetActive(false);
            txtStateTravel.gameObject.SetActive(false);
            txtLeave.gameObject.SetActive(false);
        }

        protected override void OnDestroyed()
        {
            base.OnDestroyed();
        }
    }
}
