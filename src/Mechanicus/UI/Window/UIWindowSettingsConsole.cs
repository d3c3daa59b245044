/*
 * Console settings window offering only the three volume sliders. Setup stores the close callback
 * and rebinds each slider before loading its value from GameConfigSettings. From then on, moving a
 * slider writes straight into the config. BtnClose calls ApplySettings before running the
 * callback; there is no separate apply button. Opening pushes the settings context layer and
 * closing removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI.Window
{
    public class UIWindowSettingsConsole : UIWindow
    {
        [SerializeField] private Selectable firstSelectable;
        [SerializeField] private Slider sliderMasterVolume;
        [SerializeField] private Slider sliderMusicVolume;
        [SerializeField] private Slider sliderSoundEffectVolume;

        private Action onClose;

        public void Setup(Action onClose)
        {
            this.onClose = onClose;

            // Volume
            sliderMasterVolume.onValueChanged.RemoveAllListeners();
            // Clearing listeners first stops repeated Setup calls from stacking handlers.
            // Assigning value afterwards can fire the new listener, which writes the same value
            // back.
            sliderMasterVolume.onValueChanged.AddListener(VolumeMasterChange);
            sliderMasterVolume.value = GameConfigSettings.VolumeMaster;

            sliderMusicVolume.onValueChanged.RemoveAllListeners();
            sliderMusicVolume.onValueChanged.AddListener(VolumeMusicChange);
            sliderMusicVolume.value = GameConfigSettings.VolumeMusic;

            sliderSoundEffectVolume.onValueChanged.RemoveAllListeners();
            sliderSoundEffectVolume.onValueChanged.AddListener(VolumeSfxChange);
            sliderSoundEffectVolume.value = GameConfigSettings.VolumeSfx;

        }

        // Volume
        private void VolumeMasterChange(float value)
        {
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

        // Window
        protected override void BeforeOpen()
        {
            // Adds the settings context on the MAIN layer while the window is open; BeforeClose
            // removes it again.
            GameContextSystem.AddLayer(GameContext<GameContextSettings>.Instance, GameContextSystem.INDEX.MAIN);
        }

        protected override void AfterOpen()
        {
            // Gives controller focus to the first selectable once the window is shown;
            // firstSelectable must be assigned.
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

        public void BtnClose()
        {
            // Stored volumes are applied first, then the close callback runs.
            GameConfigSettings.ApplySettings();
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
