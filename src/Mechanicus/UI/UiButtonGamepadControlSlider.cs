/*
 * Moves a Slider with the gamepad's horizontal axis while this button's control is active. Holding
 * past a 0.5 dead zone builds up time in one direction, which scales the step up to a cap. A
 * throttled FMOD tick plays when the value actually changes. Releasing the stick, reversing it, or
 * any button state update resets the build-up.
 */
using FMODUnity;
using Rewired;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    public class UiButtonGamepadControlSlider : UiButtonGamepadControl
    {
        // --------------------------------------------------------------------

        [SerializeField] Slider slider = null;
        /// <summary>
        /// Step size per frame at full build-up is incrementalValue * 0.3.
        /// </summary>
        [SerializeField] float incrementalValue;
        /// <summary>
        /// Sound played when the value changes. It is picked in the inspector.
        /// </summary>
        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef] string fmodEvtName = null;
        /// <summary>
        /// Minimum seconds between two ticks.
        /// </summary>
        [SerializeField] float fmodDelayBetweenSound;

        // --------------------------------------------------------------------

        float fmodDelayBetweenSoundElapsed;

        // --------------------------------------------------------------------

        float timeLeft;
        /// <summary>
        /// Seconds the stick has been held left or right. At most one of the two is non-zero after
        /// a frame.
        /// </summary>
        float timeRight;

        // --------------------------------------------------------------------

        protected override void OnButtonStateUpdated(ZenveVik.GameSystems.Ui.UiButton.STATE state)
        {
            // Both branches reset the same way, so any state update, highlighted or not, restarts
            // the build-up and lets the next change tick at once.
            if (state == ZenveVik.GameSystems.Ui.UiButton.STATE.HIGHLIGHTED)
            {
                timeLeft = 0.0f;
                timeRight = 0.0f;
                fmodDelayBetweenSoundElapsed = 0f;
            }
            else
            {
                timeLeft = 0.0f;
                timeRight = 0.0f;
                fmodDelayBetweenSoundElapsed = 0f;
            }
        }

        protected override void UpdateGamepad()
        {
            if (slider == null)
                return;

            float axis_x = player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE));

            // Axis values between -0.5 and 0.5 are ignored and reset the build-up. The sound
            // countdown also pauses here.
            if (Mathf.Abs(axis_x) < 0.5f)
            {
                timeLeft = 0.0f;
                timeRight = 0.0f;
                return;
            }

            // Rest
            float progression;
            float sign;

            // Exactly 0 never gets here, because of the dead zone.
            if (axis_x < 0f)
            {
                sign = -1.0f;

                // Pushing left clears the right timer, so reversing restarts from zero.
                timeLeft += Time.deltaTime;
                timeRight = 0.0f;

                progression = timeLeft;
            }
            else
            {
                sign = 1.0f;

                timeRight += Time.deltaTime;
                timeLeft = 0.0f;
                
                progression = timeRight;
            }

            // For example, with incrementalValue 10 and deltaTime 0.1, successive frames add 1, 2,
            // 3, and then 3 every frame after, so the speed depends on frame rate.
            progression = Mathf.Clamp(progression, 0f, 0.3f);

            // Nouvelle valeur
            float value = slider.value + ((incrementalValue * sign * progression) * 1.0f);

            // Clamping to the slider's range means the value stops at the ends without wrapping.
            value = Mathf.Clamp(value, slider.minValue, slider.maxValue);

            // Compared after clamping, so holding against an end produces no sound.
            bool changed = (value != slider.value);

            slider.value = value;

            // The countdown runs only on frames past the dead zone.
            fmodDelayBetweenSoundElapsed -= Time.deltaTime;

            // It plays on the first change, then no more often than once every
            // fmodDelayBetweenSound seconds.
            if (changed && fmodDelayBetweenSoundElapsed <= 0f)
            {
                base.gameObject.SafePlayOneShot(fmodEvtName);
                fmodDelayBetweenSoundElapsed = fmodDelayBetweenSound;
            }
        }
    }
}
