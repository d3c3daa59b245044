/*
 * Drives the boot sequence from the first scene. Start waits a few frames between steps and loads
 * the Config and UI scenes additively when they are absent. It then sets up the platform layer,
 * default settings, the language taken from the platform and global shader values, and runs the
 * logo. The logo's end callback starts the video, and the video's end callback hands GoToMainMenu
 * to the loading screen. GoToMainMenu unloads the Initialize scene and loads the main menu, or
 * Exploration when the override flag is set.
 */
using ZenveVik.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Mechanicus.Dungeon.UI;
using System.Diagnostics;
using Mechanicus.Config;
using I2.Loc;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Mechanicus.Dungeon.Data.Libraries;
using Rewired;

namespace Mechanicus.Game
{
    public class GameInitialize : SerializedMonoBehaviour
    {
        [SerializeField]
        private GameInitializeLogo logo;
        [SerializeField]
        private GameInitializeVideo video;

        [ShowInInspector]
        public SaveState Save
        {
            get
            {
                return SaveManager.Get();
            }
        }

        private void Awake()
        {
            // The logo hides its container and skip prompt here, before Start runs.
            logo.Initialize();
            video.Initialize();
        }

        private IEnumerator Start()
        {
            // Each yield of 0 waits one frame, so the pairs spread the setup over several frames.
            yield return 0;
            yield return 0;
            Scene sceneConfig = SceneManager.GetSceneByName("Config");
            // Loading only when the scene is absent avoids a second copy of it.
            if (!sceneConfig.isLoaded)
            {
                SceneManager.LoadScene("Config", LoadSceneMode.Additive);
            }

            #region UI loading
            Scene sceneUI = SceneManager.GetSceneByName(SceneConfig.CONFIG_UI_SCENE_NAME);
            if (!sceneUI.isLoaded)
            {
                SceneManager.LoadScene(SceneConfig.CONFIG_UI_SCENE_NAME, LoadSceneMode.Additive);
            }
            #endregion

            // Scenes started with LoadScene finish loading on a later frame, so these waits let
            // them finish before the platform and settings are set up.
            yield return 0;
            yield return 0;

            InitializePlatform();
            GameConfigSettings.SetDefaultSettings();

            // The language comes from the platform layer, and ChooseLanguage turns it into a
            // localization name.
            SystemLanguage language = Platform.Get().GetLanguage();
            ChooseLanguage(language);

            yield return 0;
            yield return 0;

            Shader.SetGlobalColor("MechanicusPrimaryColor", GameplayConfig.marsPrimaryColor);
            Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GameplayConfig.marsPrimaryIntensity);
            Shader.SetGlobalColor("MechanicusSecondaryColor", GameplayConfig.marsSecondaryColor);
            Shader.SetGlobalFloat("CinematicMode", 0f);

            // Begin shows the logo, fades it and then calls LogoEnded.
            yield return StartCoroutine(logo.Begin(LogoEnded));
        }

        public static void InitializePlatform()
        {
            Platform.Initialize(new Steam(), new SteamConfig());
            Platform.Get().SetAchievementUnlockConstraint(AchievementConfig.AchievementUnlockConstraint);
        }

        public static void ChooseLanguage(SystemLanguage language)
        {
            switch (language)
            {
                case (SystemLanguage.French):
                    LocalizationManager.CurrentLanguage = "French";
                    break;
                case (SystemLanguage.German):
                    LocalizationManager.CurrentLanguage = "German";
                    break;
                case (SystemLanguage.Spanish):
                    LocalizationManager.CurrentLanguage = "Spanish";
                    break;
                case (SystemLanguage.Turkish):
                    LocalizationManager.CurrentLanguage = "Turkish";
                    break;
                case (SystemLanguage.Chinese):
                case (SystemLanguage.ChineseSimplified):
                case (SystemLanguage.ChineseTraditional):
                    LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
                    break;
                case (SystemLanguage.Russian):
                    LocalizationManager.CurrentLanguage = "Russian";
                    break;
                case (SystemLanguage.English):
                    LocalizationManager.CurrentLanguage = "English";
                    break;
                default:
                    LocalizationManager.CurrentLanguage = "English";
                    break;
            }
        }

        private void LogoEnded()
        {
            StartCoroutine(video.Begin(VideoEnded));
        }

        private void VideoEnded()
        {
            UILoading.Instance.Show(0.3f, GoToMainMenu);
        }

        private void Update()
        {
            // Lets the platform layer do its per-frame work.
            Platform.Update();
        }

        private void OnDestroy()
        {
            Platform.OnDestroy();
        }

        void OnApplicationQuit()
        {
            // In the editor it returns, so the editor itself keeps running.
            if (Application.isEditor)
            {
                return;
            }
            // Outside the editor, kills the process on quit instead of letting the normal shutdown
            // finish.
            Process.GetCurrentProcess().Kill();
        }

        private IEnumerator GoToMainMenu()
        {
            // Initialize is unloaded before the next scene loads, and each yield polls once per
            // frame until it is done.
            AsyncOperation unloadInitialize = SceneManager.UnloadSceneAsync("Initialize");
            while (!unloadInitialize.isDone)
            {
                yield return 0f;
            }

            string sceneName = SceneConfig.MAIN_MENU_SCENE_NAME;

            if (GameConfig.OVERRIDE_FIRST_LOADED_SCENE)
            {
                sceneName = "Exploration";
            }

            // Clearing the flag limits the override to this first load.
            GameConfig.OVERRIDE_FIRST_LOADED_SCENE = false;

            AsyncOperation loadMainMenu = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            while (!loadMainMenu.isDone)
            {
                yield return 0f;
            }

            // The active scene is where new objects are created and whose lighting settings apply,
            // so it must be the loaded scene and not one of the other additive scenes.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
            UILoading.Instance.Hide(0.3f);
        }
    }
}
