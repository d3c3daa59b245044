/*
 * Intro cutscene clip that introduces characters with timed visuals while a story dialogue runs.
 * OnInitialize creates FMOD instances, including a loop whose path is chosen in the inspector, and
 * hides every visual part. OnBegin waits two seconds, starts the ambience and plays a sound, then
 * shows centred text. Next it scales in a rotator whose completion reveals effects, starts the
 * loop and raises the portal cards, while a shader value on the planet material steps upward. It
 * then starts the dialogue and waits for its end callback. OnEnd fades to black, resets the
 * overlay and hides parts, and both OnEnd and OnDestroyed stop the sounds and disable the
 * music-volume behaviour.
 */
using System;
using System.Collections;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;
using ZenveVik.Utils.Fmod;
using ZenveVik.GameSystems.Contexts;
using UnityEngine.Video;
using ZenveVik.Utils;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using Mechanicus.Contexts;
using Sirenix.OdinInspector;

namespace Mechanicus.Cutscenes
{
    public class IntroDialogIntroduiceCharacters : SequenceClipIntroSequence
    {
        private ZenveVik.Utils.Fmod.FmodEventInstance ambIntroRhesak;
        private ZenveVik.Utils.Fmod.FmodEventInstance ambWarp;
        private ZenveVik.Utils.Fmod.FmodEventInstance ambNoosphere;

        [SerializeField] private GameObject part0;
        [SerializeField] private GameObject portalCards;
        [SerializeField] private GameObject rotator;
        [SerializeField] private MeshRenderer planetUI;
        [SerializeField] private GameObject fxs;

        /// <summary>
        /// FMOD event path picked in the inspector; OnInitialize turns it into
        /// noosphereMapLoopInstance.
        /// </summary>
        [SerializeField, DrawWithUnity, FMODUnity.EventRefAttribute]
        private string noosphereMapLoop;

        private FmodEventInstance noosphereMapLoopInstance;

        public TextMeshProUGUI txtThesak;

        [SerializeField] private StoryManager storyManager;
        [SerializeField] private Image fade;

        private bool isDialogEnded;

        private GameContextBehaviourFmodUpdateMusicVolume fmodUpdateVolume;

        protected override void OnInitialize()
        {
            //Initialization
            fade.color = new Color(0, 0, 0, 0);

            ambIntroRhesak = new FmodEventInstance("event:/Ambiance/AMB_sfx_cinématique_introRhesak");
            ambWarp = new FmodEventInstance("event:/Ambiance/M_Amb_Cinématique_WARP_OneShot");
            ambNoosphere = new FmodEventInstance("event:/Ambiance/M_Amb_EnterNoosphere");
            try
            {
                // Any exception raised while attaching the noosphere event to this transform is
                // caught and ignored, so initialization carries on to the next steps.
                FMODUnity.RuntimeManager.AttachInstanceToGameObject(ambNoosphere.eventInstance, transform, new Rigidbody());
            }
            catch (System.Exception)
            { }
            noosphereMapLoopInstance = new FmodEventInstance(noosphereMapLoop);

            // Every visual part starts hidden so that OnBegin can reveal the parts one by one in
            // sequence.
            part0.SetActive(false);

            portalCards.gameObject.SetActive(false);
            rotator.gameObject.SetActive(false);
            fxs.gameObject.SetActive(false);
            txtThesak.gameObject.SetActive(false);

            fmodUpdateVolume = new GameContextBehaviourFmodUpdateMusicVolume(0.28f);
        }

        protected override IEnumerator OnBegin()
        {
            storyManager.gameObject.SetActive(true);

            part0.SetActive(true);

            yield return new WaitForSeconds(2.0f);

            ambIntroRhesak.Start(0.0f);

            // musicCinematicTxtLoop comes from the base clip and is stopped only when it is set.
            if (musicCinematicTxtLoop != null) musicCinematicTxtLoop.Stop(4.0f);

            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_SFX_cinematique_01");

            // Waits for the base class's DisplayTextCenter coroutine on txtThesak to finish before
            // the one-second pause and the rotator animation.
            yield return StartCoroutine(DisplayTextCenter(txtThesak));

            yield return new WaitForSeconds(1.0f);

            rotator.gameObject.SetActive(true);
            // The scale is reset to zero so that DOScale grows the rotator from nothing; with the
            // 0.5 s delay and 2 s duration, OnComplete fires about 2.5 s after this line.
            rotator.transform.localScale = Vector3.zero;
            rotator.transform.DOScale(Vector3.one, 2.0f).SetDelay(0.5f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                fxs.gameObject.SetActive(true);

                noosphereMapLoopInstance.Start(1.0f);

                portalCards.gameObject.SetActive(true);
                // The cards are placed at local y -5 and rise to -2 over 0.5 s with OutExpo
                // easing.
                portalCards.transform.localPosition = new Vector3(0.0f, -5.0f, 0.0f);
                portalCards.transform.DOLocalMoveY(-2.0f, 0.5f).SetEase(Ease.OutExpo);
            });

            // Tweens the material's _Transition value from its current value to 6 over 3 s after a
            // 1 s delay. Each step is rounded, so the shader only receives whole numbers, for
            // example 0, 1 and so on up to 6. SetLoops(2) plays the run twice, and OnStart plays
            // the map-open sound once the delay has passed.
            DOTween.To(() => planetUI.material.GetFloat("_Transition"), x => planetUI.material.SetFloat("_Transition", Mathf.Round(x)), 6, 3.0f)
                .SetDelay(1.0f)
                .SetLoops(2)
                .OnStart(() =>
            {
                FmodExtensions.SafePlayOneShot(planetUI.gameObject, "event:/SFX/M_HUB_MAP_Open");
            });

            // The rotator and planet tweens are not awaited; they keep running on their own while
            // the volume behaviour is enabled and the dialogue starts.
            fmodUpdateVolume.Enable(GameContextSystem.INDEX.MAIN);

            //Start of the intro cinematic
            StoryDialog dialogueLibrary = AssetLibrary.Get<Mechanicus.Data.Libraries.StoryLibrary>().introDialogIntroduiceCharacters;

            // Same callback pattern as in the other intro clip: EndDialog flips isDialogEnded,
            // which ends the wait below.
            storyManager.StartStory(dialogueLibrary.messages, EndDialog);

            yield return new WaitUntil(() => isDialogEnded);

            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);
        }

        private void EndDialog()
        {
            isDialogEnded = true;
        }

        protected override IEnumerator OnEnd()
        {
            // The music-volume behaviour is disabled before the fade, so the music change happens
            // while the overlay darkens.
            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);

            noosphereMapLoopInstance.Stop(2.0f);

            // Fades to black over 0.5 s; after that, alpha is reset to 0 and the story UI, text
            // and part0 are hidden behind it in the same frame.
            yield return fade.DOFade(1, 0.5f).WaitForCompletion();

            fade.color = new Color(0, 0, 0, 0);
            storyManager.gameObject.SetActive(false);

            txtThesak.gameObject.SetActive(false);
            
            part0.SetActive(false);

            ambIntroRhesak.Stop(2.0f);
            if (musicCinematicTxtLoop != null) musicCinematicTxtLoop.Stop(4.0f);
        }

        protected override void OnDestroyed()
        {
            // The base clean-up runs first, then this clip stops its loop, the ambience, the
            // inherited text music and the volume behaviour.
            base.OnDestroyed();
            //Stop all clips
            noosphereMapLoopInstance.Stop(2.0f);
            ambIntroRhesak.Stop(2.0f);
            if (musicCinematicTxtLoop != null) musicCinematicTxtLoop.Stop(4.0f);

            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);
        }
    }
}
