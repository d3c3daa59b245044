/*
 * Desktop settings window for volume, display, graphics, analytics and key bindings, all held in
 * GameConfigSettings. Setup must run before use. It gives each key binding row the window manager
 * and the key-in-use popup, and rebinds each control's listener. It also loads the current values
 * and builds the resolution list. Slider and toggle changes are written to GameConfigSettings as
 * they happen. The chosen resolution is stored only by BtnApply, which then calls ApplySettings.
 * Opening pushes the settings context layer and closing removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.GameSystems.Contexts;
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
    public class UIWindowSettings : UIWindow
    {
        [SerializeField] private Selectable firstSelectable;

        /// <summary>
        /// Popup for a key that is already bound. Setup passes it to every key binding row, and
        /// BtnCloseKeybindingAlreadyUse hides it.
        /// </summary>
        [SerializeField] private GameObject windowAlreadyUse;

        [SerializeField] private Slider sliderMasterVolume;
        [SerializeField] private Slider sliderMusicVolume;
        [SerializeField] private Slider sliderSoundEffectVolume;

        [SerializeField] private TMPro.TextMeshProUGUI txtResolution;
        [SerializeField] private GameObject btnPrevResolution;
        [SerializeField] private GameObject btnNextResolution;

        /// <summary>
        /// Holds the resolutions the screen reports, plus the configured one if it is not among
        /// them.
        /// </summary>
        private List<Resolution> resolutions = new List<Resolution>();

        /// <summary>
        /// Setup uses -1 while it searches. After Setup, the list has at least one entry and this
        /// index is inside it.
        /// </summary>
        private int resolutionIndex;

        [SerializeField] private Toggle toggleFullscreen;
        [SerializeField] private Toggle toggleVsync;
        [SerializeField] private Toggle toggleRunInBackground;
        [SerializeField] private Toggle toggleAntialiasing;
        [SerializeField] private Toggle toggleAmbiantOcclusion;
        [SerializeField] private Toggle toggleBloom;
        [SerializeField] private Toggle toggleMotionBlur;
        [SerializeField] private Toggle toggleReflections;
        [SerializeField] private Toggle toggleAnalytics;

        [SerializeField] private TMPro.TextMeshProUGUI txtPanCamera;
        [SerializeField] private TMPro.TextMeshProUGUI txtSpinCamera;

        /// <summary>
        /// This is a separate field from the base class's public onClose. BtnClose invokes this
        /// one; the base one is invoked by Close after the window is hidden.
        /// </summary>
        private Action onClose;

        public void Setup(UIWindowManager windowManager, Action onClose)
        {
            // The true argument includes inactive rows, so rows on hidden panels also get the
            // manager and the popup.
            foreach (UIKeyBindingItem item in GetComponentsInChildren<UIKeyBindingItem>(true))
            {
                item.windowManager = windowManager;
                item.windowAlreadyUse = this.windowAlreadyUse;
            }

            this.onClose = onClose;

            // Volume
            sliderMasterVolume.onValueChanged.RemoveAllListeners();
            // Listeners are cleared first so repeated Setup calls don't stack handlers. The
            // listener is attached before the value is set. If the slider's value differs, the
            // assignment fires the listener, which writes the same value back to
            // GameConfigSettings.
            sliderMasterVolume.onValueChanged.AddListener(VolumeMasterChange);
            sliderMasterVolume.value = GameConfigSettings.VolumeMaster;

            sliderMusicVolume.onValueChanged.RemoveAllListeners();
            sliderMusicVolume.onValueChanged.AddListener(VolumeMusicChange);
            sliderMusicVolume.value = GameConfigSettings.VolumeMusic;

            sliderSoundEffectVolume.onValueChanged.RemoveAllListeners();
            sliderSoundEffectVolume.onValueChanged.AddListener(VolumeSfxChange);
            sliderSoundEffectVolume.value = GameConfigSettings.VolumeSfx;

            // Resolution
            {
                // The configured resolution is matched against the screen list by width, height
                // and refresh rate, and the first full match becomes the index.
                Resolution currentResolution = GameConfigSettings.Resolution;
                resolutions = new List<Resolution>();
                if (Screen.resolutions != null)
                {
                    resolutions.AddRange(Screen.resolutions.ToList());
                }

                resolutionIndex = -1;
                foreach (var resolution in resolutions)
                {
                    if (resolution.width == currentResolution.width && resolution.height == currentResolution.height &&
                        resolution.refreshRate == currentResolution.refreshRate)
                    {
                        resolutionIndex = resolutions.IndexOf(resolution);
                        break;
                    }
                }

                // With no match, for example a configured 1600 x 900 at 60Hz that the screen does
                // not list, that resolution is appended and selected. The list is therefore never
                // empty after Setup.
                if (resolutionIndex == -1)
                {
                    resolutions.Add(currentResolution);
                    resolutionIndex = resolutions.Count - 1;
                }

                RefreshResolution();

                // Display
                toggleFullscreen.onValueChanged.RemoveAllListeners();
                toggleFullscreen.onValueChanged.AddListener(FullscreenChange);
                // Each toggle follows the slider pattern: clear listeners, attach a handler, then
                // load the stored value. Loading can fire the handler when the stored value
                // differs from the toggle's current state.
                toggleFullscreen.isOn = GameConfigSettings.Fullscreen;

                toggleVsync.onValueChanged.RemoveAllListeners();
                toggleVsync.onValueChanged.AddListener(VsyncChange);
                toggleVsync.isOn = GameConfigSettings.Vsync;

                toggleRunInBackground.onValueChanged.RemoveAllListeners();
                toggleRunInBackground.onValueChanged.AddListener(RunInBackgroundChange);
                toggleRunInBackground.isOn = GameConfigSettings.RunInBackground;

                // Graphics
                toggleAntialiasing.onValueChanged.RemoveAllListeners();
                toggleAntialiasing.onValueChanged.AddListener(AntialiasingChange);
                toggleAntialiasing.isOn = GameConfigSettings.Antialiasing;

                toggleAmbiantOcclusion.onValueChanged.RemoveAllListeners();
                toggleAmbiantOcclusion.onValueChanged.AddListener(AmbiantOcclusionChange);
                toggleAmbiantOcclusion.isOn = GameConfigSettings.AmbiantOcclusion;

                toggleBloom.onValueChanged.RemoveAllListeners();
                toggleBloom.onValueChanged.AddListener(BloomChange);
                toggleBloom.isOn = GameConfigSettings.Bloom;

                toggleMotionBlur.onValueChanged.RemoveAllListeners();
                toggleMotionBlur.onValueChanged.AddListener(MotionBlurChange);
                toggleMotionBlur.isOn = GameConfigSettings.MotionBlur;

                toggleReflections.onValueChanged.RemoveAllListeners();
                toggleReflections.onValueChanged.AddListener(ReflectionsChange);
                toggleReflections.isOn = GameConfigSettings.Reflections;

                // Analytics
                toggleAnalytics.onValueChanged.RemoveAllListeners();
                toggleAnalytics.onValueChanged.AddListener(AnalyticsChange);
                toggleAnalytics.isOn = GameConfigSettings.Analytics;

                // Azerty
                if (ApplicationExtensions.IsAzerty())
                {
                    // The pan and spin labels follow the keyboard layout: AZERTY shows ZQSD with A
                    // and E, other layouts show WASD with Q and E. The arrow-key suffix comes from
                    // localization.
                    txtPanCamera.text = "Z , Q , S , D / " + I2.Loc.ScriptLocalization.Game.WindowSettingsKBArrowkeys;
                    txtSpinCamera.text = "A , E";
                }
                else
                {
                    txtPanCamera.text = "W , A , S , D / " + I2.Loc.ScriptLocalization.Game.WindowSettingsKBArrowkeys;
                    txtSpinCamera.text = "Q , E";
                }
            }
        }

        // Volume
        private void VolumeMasterChange(float value)
        {
            // Each change handler writes straight into GameConfigSettings; ApplySettings is called
            // only from BtnApply.
            GameConfigSettings.VolumeMaster = value;
        }

        private void VolumeMusicChange(float value)
        {
            GameConfigSettings.VolumeMusic = value;
        }

        private void VolumeSfxChange(float value)
        {
            GameConfigSettings.VolumeSfx = value;
        }

        // Display
        private void FullscreenChange(bool value)
        {
            GameConfigSettings.Fullscreen = value;
        }

        private void VsyncChange(bool value)
        {
            GameConfigSettings.Vsync = value;
        }

        private void RunInBackgroundChange(bool value)
        {
            GameConfigSettings.RunInBackground = value;
        }

        // Graphics
        private void AntialiasingChange(bool value)
        {
            GameConfigSettings.Antialiasing = value;
        }

        private void AmbiantOcclusionChange(bool value)
        {
            GameConfigSettings.AmbiantOcclusion = value;
        }

        private void BloomChange(bool value)
        {
            GameConfigSettings.Bloom = value;
        }

        private void MotionBlurChange(bool value)
        {
            GameConfigSettings.MotionBlur = value;
        }

        private void ReflectionsChange(bool value)
        {
            GameConfigSettings.Reflections = value;
        }

        // Analytics
        private void AnalyticsChange(bool value)
        {
            GameConfigSettings.Analytics = value;
        }

        private void RefreshResolution()
        {
            // With an empty list, both arrows hide and the live screen resolution is shown without
            // a refresh rate. Setup always leaves at least one entry before calling this.
            if (resolutions.Count == 0)
            {
                btnPrevResolution.SetActive(false);
                btnNextResolution.SetActive(false);
                txtResolution.text = Screen.currentResolution.width + " x " + Screen.currentResolution.height;
            }
            else
            {
                // The arrows hide at the ends. With three entries, index 0 hides Prev, index 2
                // hides Next and index 1 shows both. A single entry takes the index 0 branch and
                // shows Next, and BtnResolutionNext clamps the index back to 0.
                if (resolutionIndex == 0)
                {
                    btnPrevResolution.SetActive(false);
                    btnNextResolution.SetActive(true);
                }
                else if (resolutionIndex == resolutions.Count - 1)
                {
                    btnPrevResolution.SetActive(true);
                    btnNextResolution.SetActive(false);
                }
                else
                {
                    btnPrevResolution.SetActive(true);
                    btnNextResolution.SetActive(true);
                }

                Resolution resolution = resolutions[resolutionIndex];
                // Shows a label such as 1920 x 1080 60Hz.
                txtResolution.text = resolution.width + " x " + resolution.height + " " + resolution.refreshRate + "Hz";
            }
        }

        /// <summary>
        /// Steps back one entry, clamped at 0. Only the displayed choice changes until BtnApply
        /// stores it.
        /// </summary>
        public void BtnResolutionPrev()
        {
            resolutionIndex--;
            if (resolutionIndex < 0)
            {
                resolutionIndex = 0;
            }

            RefreshResolution();
        }

        /// <summary>
        /// Steps forward one entry, clamped to the last index.
        /// </summary>
        public void BtnResolutionNext()
        {
            resolutionIndex++;
            if (resolutionIndex >= resolutions.Count)
            {
                resolutionIndex = resolutions.Count - 1;
            }

            RefreshResolution();
        }

        // Window
        protected override void BeforeOpen()
        {
            // Adds the settings context on the MAIN layer while the window is open; BeforeClose
            // removes it.
            GameContextSystem.AddLayer(GameContext<GameContextSettings>.Instance, GameContextSystem.INDEX.MAIN);
        }

        protected override void AfterOpen()
        {
            // firstSelectable must be assigned, because its gameObject is read without a check.
            ControllerManager.SetSelectedObject(firstSelectable.gameObject);
        }

        protected override IEnumerator BeforeClose()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextSettings>.Instance, true);
            ControllerManager.ControllerHelper.ClearHelper();
            yield break;
        }

        protected override void AfterClose()
        {
        }

        /// <summary>
        /// Runs only the callback given to Setup; hiding the window is left to that callback.
        /// </summary>
        public void BtnClose()
        {
            if (onClose != null)
            {
                onClose();
            }
        }

        public void BtnApply()
        {
            // The selected resolution is stored only when the list has entries; ApplySettings runs
            // either way.
            if (resolutions.Count > 0)
            {
                GameConfigSettings.Resolution = resolutions[resolutionIndex];
            }

            GameConfigSettings.ApplySettings();
        }

        public void BtnRevertKeybeindingToDefault()
        {
            // After the bindings are reset, every row, inactive ones included, reloads its key
            // label.
            GameConfigKeyBinding.SetToDefault();
            foreach (UIKeyBindingItem item in GetComponentsInChildren<UIKeyBindingItem>(true))
            {
                item.SetKeyLabel();
            }
        }

        public void BtnCloseKeybindingAlreadyUse()
        {
            windowAlreadyUse.SetActive(false);
        }
    }
}
