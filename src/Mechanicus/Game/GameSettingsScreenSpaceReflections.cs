/*
 * Enables or disables both the ScreenSpaceReflections and GBufferUtils components on this object
 * to follow the reflections setting. It applies the setting in Awake and again whenever settings
 * are applied.
 */
using Ist;
using Mechanicus.Config;
using UnityEngine;

namespace Mechanicus.Game
{
    [ScriptExecution(-100)]
    public class GameSettingsScreenSpaceReflections : MonoBehaviour
    {
        private ScreenSpaceReflections reflections;
        private GBufferUtils gBufferUtils;

        private void Awake()
        {
            reflections = GetComponent<ScreenSpaceReflections>();
            gBufferUtils = GetComponent<GBufferUtils>();
            // Both components are needed, so if either is missing nothing is subscribed.
            if(reflections == null || gBufferUtils == null) return;

            GameConfigSettings.OnSettingsApplied += OnSettingsApplied;
            OnSettingsApplied();
        }

        private void OnDestroy()
        {
            GameConfigSettings.OnSettingsApplied -= OnSettingsApplied;
        }

        private void OnSettingsApplied()
        {
            reflections.enabled = GameConfigSettings.Reflections;
            // GBufferUtils is switched on and off together with the reflections, so neither runs
            // while the other is off.
            gBufferUtils.enabled = GameConfigSettings.Reflections;
        }
    }
}
