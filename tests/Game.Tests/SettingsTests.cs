using FMODUnity;
using Ist;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Game;
using Mechanicus.UI.Window;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;
using ScreenSpaceReflections = UnityEngine.Rendering.PostProcessing.ScreenSpaceReflections;

namespace Game.Tests
{
    /// <summary>
    /// The settings window of a menu scene, and the camera effects of a level that follow what it applies.
    /// </summary>
    public class SettingsTests : EngineTest
    {
        readonly MenuWindowsScene scene;
        readonly UIWindowSettings window;

        /// <summary>
        /// The order matters: stored settings first, then the window, then the scene, then Setup
        /// with a close callback. Otherwise the window would read its controls before the defaults
        /// exist.
        /// </summary>
        public SettingsTests()
        {
            scene = new MenuWindowsScene();
            // The start-up scene applies the stored settings once.
            GameConfigSettings.SetDefaultSettings();
            window = scene.AddSettings();
            scene.Initialize();
            window.Setup(scene.Manager, () => scene.Manager.Close());
        }

        T Control<T>(string name) where T : Component
        {
            // Transform.Find with a plain name looks only at direct children of the window. A
            // wrong name ends in a NullReferenceException.
            return window.transform.Find(name).GetComponent<T>();
        }

        /// <summary>A level camera with its post-process volume (bloom and motion blur in its profile) and the settings followers.</summary>
        static PostProcessProfile LevelCamera(out HBAO_Integrated hbao, out PostProcessLayer layer)
        {
            GameObject camera = new GameObject("Camera");
            // The camera is built inactive, so every settings follower wakes only once all its
            // sibling components are present.
            camera.SetActive(false);
            PostProcessProfile profile = ScriptableObject.CreateInstance<PostProcessProfile>();
            profile.settings.Add(ScriptableObject.CreateInstance<Bloom>());
            profile.settings.Add(ScriptableObject.CreateInstance<MotionBlur>());
            camera.AddComponent<PostProcessVolume>().profile = profile;
            camera.AddComponent<GameSettingsPostProcessVolume>();
            layer = camera.AddComponent<PostProcessLayer>();
            camera.AddComponent<GameSettingsPostProcessLayer>();
            hbao = camera.AddComponent<HBAO_Integrated>();
            camera.AddComponent<GameSettingsHBAO_Integrated>();
            camera.SetActive(true);
            return profile;
        }

        static bool Effect<T>(PostProcessProfile profile) where T : PostProcessEffectSettings
        {
            // Only effects put in the profile (bloom, motion blur) can be asked for. For any other
            // effect, TryGetSettings leaves it null.
            profile.TryGetSettings(out T effect);
            return effect.enabled.value;
        }

        [Fact]
        public void ApplyStoresTheChoicesTheEffectsFollowThemAndARestartKeepsThem()
        {
            PostProcessProfile profile = LevelCamera(out HBAO_Integrated hbao, out PostProcessLayer layer);
            Assert.True(Effect<Bloom>(profile));
            scene.Manager.Open<UIWindowSettings>();
            scene.Settle();
            // While the window is open, its settings context is active. Closing removes it.
            Assert.True(GameContextSystem.HasContext(GameContextSettings.Instance));

            Control<Toggle>("toggleBloom").isOn = false;
            Control<Toggle>("toggleAmbiantOcclusion").isOn = false;
            Control<Toggle>("toggleAntialiasing").isOn = false;
            Control<Toggle>("toggleAnalytics").isOn = false;
            Control<Slider>("sliderMusicVolume").value = 0.25f;
            // This steps one display mode down, from the 1920 wide mode to the 1600 wide one.
            window.BtnResolutionPrev();
            // The volume is heard at once; the rest waits for Apply.
            RuntimeManager.GetBus("Bus:/Music").getVolume(out float music, out _);
            Assert.Equal(0.25f, music);
            Assert.True(Effect<Bloom>(profile));

            window.BtnApply();

            Assert.False(Effect<Bloom>(profile));
            // Motion blur has no setting in the window, so Apply leaves it on.
            Assert.True(Effect<MotionBlur>(profile));
            Assert.False(hbao.enabled);
            Assert.Equal(PostProcessLayer.Antialiasing.None, layer.antialiasingMode);
            Assert.Equal(1600, Screen.currentResolution.width);
            Platform.Get().AnalyticsGameStart();
            // With analytics turned off, a game start sends no event.
            Assert.Empty(((Steam) Platform.Get()).SentAnalyticsEvents);

            window.BtnClose();
            scene.Settle();
            Assert.False(GameContextSystem.HasContext(GameContextSettings.Instance));

            // A restart: the next level's camera starts from the stored choices.
            EngineLoop.Reset();
            profile = LevelCamera(out hbao, out layer);
            Assert.False(Effect<Bloom>(profile));
            Assert.False(hbao.enabled);
            // The music volume and resolution chosen before the restart are read back from
            // storage.
            Assert.Equal(0.25f, GameConfigSettings.VolumeMusic);
            Assert.Equal(1600, GameConfigSettings.Resolution.width);
        }

        [Fact]
        public void ClosingWithoutApplyChangesNothingAndARestartForgetsTheChoice()
        {
            PostProcessProfile profile = LevelCamera(out _, out _);
            scene.Manager.Open<UIWindowSettings>();
            scene.Settle();

            Control<Toggle>("toggleBloom").isOn = false;
            window.BtnResolutionPrev();
            window.BtnClose();
            scene.Settle();

            Assert.True(Effect<Bloom>(profile));
            // Without Apply, the display keeps its 1920 wide mode and the stored bloom stays on.
            Assert.Equal(1920, Screen.currentResolution.width);
            EngineLoop.Reset();
            Assert.True(GameConfigSettings.Bloom);
        }

        [Fact]
        public void AStoredModeTheDisplayLacksIsListedLastAndTheArrowsStopAtTheEnds()
        {
            // This mode is not among the display's modes, so the list gets it as its last entry.
            // Setup is run again to read it.
            GameConfigSettings.Resolution = new Resolution { width = 1024, height = 768, refreshRate = 75 };
            window.Setup(scene.Manager, null);
            TMPro.TMP_Text text = Control<TMPro.TMP_Text>("txtResolution");
            GameObject prev = window.transform.Find("btnPrevResolution").gameObject;
            GameObject next = window.transform.Find("btnNextResolution").gameObject;
            Assert.Equal("1024 x 768 75Hz", text.text);
            Assert.True(prev.activeSelf);
            // At the last entry, the next arrow is hidden and the previous one shown.
            Assert.False(next.activeSelf);

            // Next at the end of the list changes nothing.
            window.BtnResolutionNext();
            Assert.Equal("1024 x 768 75Hz", text.text);
            for (int i = 0; i < 4; i++)
                window.BtnResolutionPrev();

            // Four steps back from the stored mode reach the first entry, 1280 x 720 at 60Hz. The
            // list therefore holds five modes.
            Assert.Equal("1280 x 720 60Hz", text.text);
            Assert.False(prev.activeSelf);
            Assert.True(next.activeSelf);
            window.BtnApply();
            Assert.Equal(1280, GameConfigSettings.Resolution.width);
            Assert.Equal(60, GameConfigSettings.Resolution.refreshRate);
        }

        [Fact]
        public void CameraReflectionsFollowTheSettingOnlyWithTheirBufferHelper()
        {
            GameObject full = new GameObject("Camera");
            full.SetActive(false);
            Ist.ScreenSpaceReflections reflections = full.AddComponent<Ist.ScreenSpaceReflections>();
            GBufferUtils buffers = full.AddComponent<GBufferUtils>();
            full.AddComponent<GameSettingsScreenSpaceReflections>();
            full.SetActive(true);
            GameObject bare = new GameObject("CameraWithoutBuffers");
            Ist.ScreenSpaceReflections alone = bare.AddComponent<Ist.ScreenSpaceReflections>();
            // This camera has no GBufferUtils, so the follower leaves its reflections enabled.
            bare.AddComponent<GameSettingsScreenSpaceReflections>();

            Control<Toggle>("toggleReflections").isOn = false;
            window.BtnApply();

            Assert.False(reflections.enabled);
            Assert.False(buffers.enabled);
            Assert.True(alone.enabled);
        }
    }
}
