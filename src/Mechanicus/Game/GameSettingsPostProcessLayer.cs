/*
 * Sets the anti-aliasing mode of this object's PostProcessLayer to temporal when anti-aliasing is
 * on and to none when it is off. It applies the setting in Awake and again whenever settings are
 * applied.
 */
using Mechanicus.Config;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Mechanicus.Game
{
    [ScriptExecution(-100)]
    public class GameSettingsPostProcessLayer : MonoBehaviour
    {
        private PostProcessLayer postProcessLayer;

        private void Awake()
        {
            postProcessLayer = GetComponent<PostProcessLayer>();
            // Without a PostProcessLayer this component does nothing, including not subscribing to
            // the event.
            if(postProcessLayer == null) return;

            GameConfigSettings.OnSettingsApplied += OnSettingsApplied;
            OnSettingsApplied();
        }

        private void OnDestroy()
        {
            // The event is static and outlives this object, so the handler has to be removed here.
            GameConfigSettings.OnSettingsApplied -= OnSettingsApplied;
        }

        private void OnSettingsApplied()
        {
            // There are only two outcomes: any anti-aliasing setting that is on maps to temporal
            // anti-aliasing.
            if(GameConfigSettings.Antialiasing)
            {
                postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.TemporalAntialiasing;
            }else{
                postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.None;
            }
        }
    }
}
