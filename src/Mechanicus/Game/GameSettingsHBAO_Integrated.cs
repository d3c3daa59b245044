/*
 * Switches the HBAO_Integrated component on this object on or off to match the ambient occlusion
 * setting, once in Awake and again each time settings are applied.
 */
using Mechanicus.Config;
using UnityEngine;

namespace Mechanicus.Game
{
    [ScriptExecution(-100)]
    public class GameSettingsHBAO_Integrated : MonoBehaviour
    {
        private HBAO_Integrated hbao;

        private void Awake()
        {
            hbao = GetComponent<HBAO_Integrated>();
            // If the component is missing, nothing is subscribed and nothing is applied.
            if(hbao == null) return;

            GameConfigSettings.OnSettingsApplied += OnSettingsApplied;
            OnSettingsApplied();
        }

        private void OnDestroy()
        {
            // Removing the handler stops the static event from calling into this destroyed object.
            GameConfigSettings.OnSettingsApplied -= OnSettingsApplied;
        }

        private void OnSettingsApplied()
        {
            hbao.enabled = GameConfigSettings.AmbiantOcclusion;
        }
    }
}
