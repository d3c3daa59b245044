/*
 * Intro cutscene clip that plays a story dialogue over a fading overlay. OnInitialize clears the
 * overlay, creates two FMOD event instances, hides the scene part and builds a music-volume
 * behaviour. OnBegin sets the overlay to opaque black and shows the story UI and scene. It then
 * starts the sounds, enables the volume behaviour, starts the dialogue and fades in, and waits for
 * the dialogue's end callback. OnEnd and OnDestroyed both stop the sounds and disable the volume
 * behaviour.
 */
using System.Collections;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;
using ZenveVik.Utils.Fmod;
using ZenveVik.GameSystems.Contexts;
using UnityEngine.Video;
using ZenveVik.Utils;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Contexts;
using DG.Tweening;
using UnityEngine.UI;

namespace Mechanicus.Cutscenes
{
    public class IntroDialogFaustiniusReditus : SequenceClipIntroSequence
    {
        [SerializeField] private StoryManager storyManager;
        [SerializeField] private Image fade;
        [SerializeField] private GameObject partIntroFaustinius;

        private bool isDialogEnded;

        private ZenveVik.Utils.Fmod.FmodEventInstance ambIntroRhesak;
        private ZenveVik.Utils.Fmod.FmodEventInstance ambFirstDate;

        private GameContextBehaviourFmodUpdateMusicVolume fmodUpdateVolume;

        protected override void OnInitialize()
        {
            //Initialization
            fade.color = new Color(0, 0, 0, 0);

            ambIntroRhesak = new ZenveVik.Utils.Fmod.FmodEventInstance("event:/Ambiance/AMB_sfx_cinématique_introRhesak");
            ambFirstDate = new ZenveVik.Utils.Fmod.FmodEventInstance("event:/Music/M_Music_intro_cinematique_premiere_date");

            partIntroFaustinius.SetActive(false);

            fmodUpdateVolume = new GameContextBehaviourFmodUpdateMusicVolume(0.28f);
        }

        protected override IEnumerator OnBegin()
        {
            // The overlay is set to opaque black first so that the scene is revealed by the
            // one-second fade to 0 further down.
            fade.color = new Color(0, 0, 0, 1);
            storyManager.gameObject.SetActive(true);

            partIntroFaustinius.SetActive(true);

            ambIntroRhesak.Start(1.0f);
            ambFirstDate.Start(10.0f);

            // musicCinematicTxt belongs to the base clip and is stopped only when it is set.
            if (musicCinematicTxt != null) musicCinematicTxt.Stop(8.0f);

            fmodUpdateVolume.Enable(GameContextSystem.INDEX.MAIN);

            StoryDialog dialogueLibrary = AssetLibrary.Get<Mechanicus.Data.Libraries.StoryLibrary>().introDialogFaustiniusReditus;

            // EndDialog is passed as the completion callback; it sets isDialogEnded, which the
            // wait below polls.
            storyManager.StartStory(dialogueLibrary.messages, EndDialog);

            // The dialogue is started before this fade, so its first message is already running
            // while the scene fades in.
            yield return fade.DOFade(0, 1.0f).WaitForCompletion();

            yield return new WaitUntil(() => isDialogEnded);

            // Disable is also called from OnEnd and OnDestroyed, which cover the cases where this
            // line is never reached.
            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);
        }

        private void EndDialog()
        {
            isDialogEnded = true;
        }

        protected override IEnumerator OnEnd()
        {
            if (musicCinematicTxt != null) musicCinematicTxt.Stop(8.0f);

            ambIntroRhesak.Stop(1.0f);
            ambFirstDate.Stop(3.0f);

            // Fades the overlay to black over one second, and only then hides the part and resets
            // alpha to 0, so the hiding step is not visible.
            yield return fade.DOFade(1, 1.0f).WaitForCompletion();
            partIntroFaustinius.SetActive(false);

            fade.color = new Color(0, 0, 0, 0);
            storyManager.gameObject.SetActive(false);

            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);
        }

        protected override void OnDestroyed()
        {
            // The base clean-up runs first, then the sounds and volume behaviour owned by this
            // clip are stopped.
            base.OnDestroyed();
            //Stop all clips
            ambIntroRhesak.Stop(1.0f);
            ambFirstDate.Stop(3.0f);

            fmodUpdateVolume.Disable(GameContextSystem.INDEX.MAIN);
        }
    }
}
