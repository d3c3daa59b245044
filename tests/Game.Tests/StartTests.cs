using System;
using FMODUnity;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZenveVik.Platform;

namespace Game.Tests
{
    public class StartTests : EngineTest, IDisposable
    {
        readonly Action stopLoadingScreens;

        public StartTests()
        {
            Input.Clear();
            stopLoadingScreens = MenuScenes.ConfigScenes();
            SceneManager.LoadScene(SceneConfig.INITIALIZE_SCENE_NAME);
        }

        void IDisposable.Dispose()
        {
            stopLoadingScreens();
            Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", null);
            LocalizationManager.CurrentLanguage = "English";
            Input.Clear();
            Dispose();
        }

        static bool MainMenuShown()
        {
            return SceneManager.GetActiveScene().name == SceneConfig.MAIN_MENU_SCENE_NAME;
        }

        // A first start on a French system: nothing stored yet, a small window left from the engine's own start.
        [Fact]
        public void StartReachesTheMainMenuInTheSystemLanguageWithDefaultSettingsAndShaderGlobals()
        {
            Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", "French");
            Screen.SetResolution(1280, 720, false);
            QualitySettings.vSyncCount = 0;
            Application.runInBackground = false;
            RuntimeManager.GetBus("Bus:/Music").setVolume(0.2f);
            Shader.SetGlobalColor("MechanicusPrimaryColor", Color.clear);
            Shader.SetGlobalFloat("CinematicMode", 1f);

            MenuScenes.BuildInitialize();

            Assert.True(EngineLoop.RunUntil(MainMenuShown, 1000));
            Assert.Equal("French", LocalizationManager.CurrentLanguage);
            Assert.Equal(1920, Screen.width);
            Assert.Equal(1080, Screen.height);
            Assert.True(Screen.fullScreen);
            Assert.Equal(1920, PlayerPrefs.GetInt("Settings_Resolution_Width"));
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.True(Application.runInBackground);
            RuntimeManager.GetBus("Bus:/Music").getVolume(out float music, out _);
            Assert.Equal(1f, music);
            Assert.Equal(GameplayConfig.marsPrimaryColor, Shader.GetGlobalColor("MechanicusPrimaryColor"));
            Assert.Equal(GameplayConfig.marsSecondaryColor, Shader.GetGlobalColor("MechanicusSecondaryColor"));
            Assert.Equal(0f, Shader.GetGlobalFloat("CinematicMode"));
            Assert.False(SceneManager.GetSceneByName(SceneConfig.INITIALIZE_SCENE_NAME).isLoaded);
            // The store stays up for the whole game: the menu asks it which packs are owned.
            Assert.True(((Steam) Platform.Get()).IsRunning);
        }

        [Fact]
        public void EscapeSkipsTheLogoToTheVideo()
        {
            MenuScenes.BuildInitialize();
            Transform screens = UnityEngine.Object.FindObjectOfType<GameInitializeLogo>().transform;
            GameObject logo = screens.Find("Logo").gameObject;
            GameObject video = screens.Find("Video").gameObject;
            Assert.True(EngineLoop.RunUntil(() => logo.activeSelf, 20));

            Input.Press(KeyCode.Escape);
            EngineLoop.Step();
            Input.Release(KeyCode.Escape);

            // The logo fades out for one second, where it would have stayed two seconds first.
            Assert.True(EngineLoop.RunUntil(() => video.activeSelf, 70));
        }

        // In gamepad mode, the pad's cancel button skips the logo as Escape does.
        [Fact]
        public void ThePadsCancelButtonSkipsTheLogoInGamepadMode()
        {
            ControllerManager.CONTROLLER_TYPE overridden = GameConfig.OVERRIDED_CONTROLLER_TYPE;
            GameConfig.OVERRIDED_CONTROLLER_TYPE = ControllerManager.CONTROLLER_TYPE.GAMEPAD;
            try
            {
                MenuScenes.BuildInitialize();
                Transform screens = UnityEngine.Object.FindObjectOfType<GameInitializeLogo>().transform;
                GameObject video = screens.Find("Video").gameObject;
                Assert.True(EngineLoop.RunUntil(() => screens.Find("Logo").gameObject.activeSelf, 20));

                int cancel = ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL);
                ControllerManager.Player.Press(cancel, new Rewired.Joystick(Guid.Empty));
                EngineLoop.Step();
                ControllerManager.Player.Release(cancel);

                Assert.True(EngineLoop.RunUntil(() => video.activeSelf, 70));
            }
            finally
            {
                GameConfig.OVERRIDED_CONTROLLER_TYPE = overridden;
            }
        }

        // Every Chinese set takes the simplified texts; a language the game has no texts for falls back to English.
        [Theory]
        [InlineData(SystemLanguage.ChineseTraditional, "Chinese (Simplified)")]
        [InlineData(SystemLanguage.Japanese, "English")]
        public void LanguagesWithoutTheirOwnTextsFallBack(SystemLanguage system, string chosen)
        {
            LocalizationManager.CurrentLanguage = "Russian";

            GameInitialize.ChooseLanguage(system);

            Assert.Equal(chosen, LocalizationManager.CurrentLanguage);
        }
    }
}
