/*
 * Drives the whole intro. Awake hands each clip a reference to this sequence, and Start makes sure
 * the configuration scenes are loaded and sets the intro game context. Each clip is then begun
 * with a callback that begins the next: warhammerText, dialogFaustiniusReditus, timePassing,
 * dialogIntroduiceCharacters, travelWarp, leaveWarp. Finishing the chain calls End.
 */
using System.Collections;
using AmplifyBloom;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.UI;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mechanicus.Cutscenes
{
    public class IntroSequence : Sequence
    {
        public Camera uiCamera;
        
        [SerializeField] private IntroWarhammerText1 warhammerText;
        [SerializeField] private IntroTimePassingFirstTime timePassingFirstTime;
        [SerializeField] private IntroDialogFaustiniusReditus dialogFaustiniusReditus;
        [SerializeField] private IntroTimePassing timePassing;
        [SerializeField] private IntroDialogIntroduiceCharacters dialogIntroduiceCharacters;
        [SerializeField] private IntroTravelWarp travelWarp;
        [SerializeField] private IntroLeaveWarp leaveWarp;
        
        /// <summary>
        /// Runs before Start, so every clip, timePassingFirstTime included, is initialized before
        /// the first one is begun.
        /// </summary>
        void Awake()
        {
            warhammerText.Initialize(this);
            timePassingFirstTime.Initialize(this);
            dialogFaustiniusReditus.Initialize(this);
            timePassing.Initialize(this);
            dialogIntroduiceCharacters.Initialize(this);
            travelWarp.Initialize(this);
            leaveWarp.Initialize(this);
        }
        
        IEnumerator Start()
        {
            var sceneConfig = SceneManager.GetSceneByName("Config");
            if (!sceneConfig.isLoaded)
            {
                SceneManager.LoadScene("Config", LoadSceneMode.Additive);
                // SceneManager.LoadScene completes on a later frame, so these yielded frames let
                // Config finish loading before the UI config scene check and the context change.
                yield return 0;
                yield return 0;
            }
            if (!SceneManager.GetSceneByName(SceneConfig.CONFIG_UI_SCENE_NAME).isLoaded)
            {
                SceneManager.LoadScene(SceneConfig.CONFIG_UI_SCENE_NAME, LoadSceneMode.Additive);
                yield return 0;
            }
            
            GameContextSystem.SetContext(GameContextIntro.Instance, GameContextSystem.INDEX.MAIN);
            // Bloom stays off through the text and dialog clips and is turned back on only when
            // travelWarp begins.
            uiCamera.GetComponent<AmplifyBloomEffect>().enabled = false;

            StartCoroutine(warhammerText.Begin(WarhammerTextEnded));
        }

        void WarhammerTextEnded()
        {
            StartCoroutine(dialogFaustiniusReditus.Begin(DialogFaustiniusReditusEnded));
        }

        void DialogFaustiniusReditusEnded()
        {
            StartCoroutine(timePassing.Begin(TimePassingEnded));
        }

        void TimePassingEnded()
        {
            StartCoroutine(dialogIntroduiceCharacters.Begin(DialogIntroduiceCharactersEnded));
        }

        void DialogIntroduiceCharactersEnded()
        {
            uiCamera.GetComponent<AmplifyBloomEffect>().enabled = true;
            StartCoroutine(travelWarp.Begin(TravelWarpEnded));
        }

        void TravelWarpEnded()
        {
            StartCoroutine(leaveWarp.Begin(LeaveWarpEnded));
        }

        void LeaveWarpEnded()
        {
            End();
        }
        
        public override void End()
        {
            // End and EndSkip both reset the contexts first; End then moves to the meta game state
            // through the loading screen.
            GameContextSystem.ResetContexts();
            UILoading.Instance.GoTo(GameStateConfig.meta);
        }

        public override void EndSkip(){
            GameContextSystem.ResetContexts();
            // A skip is reported under the name "introduction" and leads to the tutorial deploy
            // rather than to the meta state.
            Platform.Get().AnalyticsCutsceneSkip("introduction");
            TutoLauncher.LaunchDeploy();
        }
    }
}
