/*
 * Shows a noosphere view while a button is held. Pressing it fades the global "Nooslider" shader
 * value and a post-process volume's weight to 1 over half a second. Releasing it fades both back
 * to 0, and each step fires its UnityEvent. Input comes from the gamepad's left shoulder 2 action
 * when a gamepad is active, and from the bound keyboard key otherwise. Nothing is read while the
 * save window is shown. On release in the ark mission context, gamepad focus on
 * tiresusGamepadButton moves to faustiniusGamepadButton.
 */
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.UI.Window;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Utils.Fmod;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechanicusNoosphere : MonoBehaviour
    {
        public PostProcessVolume noospherePostProcessVolume;
        public UnityEvent onNoosphereEnter;
        public UnityEvent onNoosphereExit;

        [SerializeField]
        private GameObject tiresusGamepadButton;
        [SerializeField]
        private GameObject faustiniusGamepadButton;

        private bool isNoosphere;

        private void Update()
        {
            if (UIWindowSaveGame.isDisplayed)
            {
                return;
            }

            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                Player player = ControllerManager.Player;
                if (player == null)
                {
                    return;
                }

                if (player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_2)))
                {
                    ActiveNoosphere();
                }

                if (player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_2)))
                {
                    DeactiveNoosphere();
                }

                // Returning here means the keyboard binding is not checked while a gamepad is the
                // active controller.
                return;
            }

            if (Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere)))
            {
                ActiveNoosphere();
            }

            if (Input.GetKeyUp(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere)))
            {
                DeactiveNoosphere();
            }
        }

        private void ActiveNoosphere()
        {
            // Entering is blocked in the cohort customize context on gamepad. The matching release
            // still runs DeactiveNoosphere, so the exit fades and the exit event run anyway.
            if (GameContextSystem.HasContext(GameContext<GameContextArkCohortCustomize>.Instance) && ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }

            // Killing by id first stops a running enter or exit tween on the same value, so quick
            // toggles don't leave two tweens fighting over it.
            DOTween.Kill(TweenConfig.ID.TWEEN_ADJUST_COLOR);
            DOTween.To(() => Shader.GetGlobalFloat("Nooslider"), x => Shader.SetGlobalFloat("Nooslider", x), 1f, 0.5f).SetId(TweenConfig.ID.TWEEN_ADJUST_COLOR);

            DOTween.Kill(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);
            DOTween.To(() => noospherePostProcessVolume.weight, x => noospherePostProcessVolume.weight = x, 1f, 0.5f).SetId(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);

            isNoosphere = true;

            if (onNoosphereEnter != null)
            {
                onNoosphereEnter.Invoke();
            }
        }

        private void DeactiveNoosphere()
        {
            DOTween.Kill(TweenConfig.ID.TWEEN_ADJUST_COLOR);
            DOTween.To(() => Shader.GetGlobalFloat("Nooslider"), x => Shader.SetGlobalFloat("Nooslider", x), 0f, 0.5f).SetId(TweenConfig.ID.TWEEN_ADJUST_COLOR);

            DOTween.Kill(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);
            DOTween.To(() => noospherePostProcessVolume.weight, x => noospherePostProcessVolume.weight = x, 0f, 0.5f).SetId(TweenConfig.ID.TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT);

            isNoosphere = false;

            if (onNoosphereExit != null)
            {
                onNoosphereExit.Invoke();
            }

            // The focus handoff below needs both buttons assigned; if either is missing, the
            // method stops after the exit event.
            if (faustiniusGamepadButton == null || tiresusGamepadButton == null)
            {
                return;
            }

            if (GameContextSystem.HasContext(GameContext<GameContextArkMission>.Instance)
                && ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD
                && EventSystem.current.currentSelectedGameObject == tiresusGamepadButton)
            {
                ControllerManager.SetSelectedObject(faustiniusGamepadButton);
            }
        }
    }
}
