/*
 * Turns four effects in this object's post-process profile on or off to match the settings:
 * ambient occlusion, bloom, motion blur and screen-space reflections. It applies them in Awake and
 * again whenever settings are applied.
 */
using Mechanicus.Config;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Mechanicus.Game
{
    [ScriptExecution(-100)]
    public class GameSettingsPostProcessVolume : MonoBehaviour
    {
        private PostProcessVolume postProcessVolume;

        private void Awake()
        {
            postProcessVolume = GetComponent<PostProcessVolume>();
            // Without a volume there is no profile to change, so the handler is neither subscribed
            // nor run.
            if(postProcessVolume == null) return;

            GameConfigSettings.OnSettingsApplied += OnSettingsApplied;
            OnSettingsApplied();
        }

        private void OnDestroy()
        {
            // Unsubscribing keeps the static event from calling into a destroyed volume.
            GameConfigSettings.OnSettingsApplied -= OnSettingsApplied;
        }

        private void OnSettingsApplied()
        {
            AmbientOcclusion ao;
            // If the profile has no such effect, TryGetSettings leaves ao null and that effect is
            // skipped; each of the four effects is checked the same way, so a profile can hold any
            // subset of them.
            postProcessVolume.profile.TryGetSettings<AmbientOcclusion>(out ao);
            if(ao != null)
            {
                // This sets the value of the effect's own enabled parameter, which the volume then
                // applies when it blends.
                ao.enabled.value = GameConfigSettings.AmbiantOcclusion;
            }

            Bloom bloom;
            postProcessVolume.profile.TryGetSettings<Bloom>(out bloom);
            if(bloom != null)
            {
                bloom.enabled.value = GameConfigSettings.Bloom;
            }

            MotionBlur motionBlur;
            postProcessVolume.profile.TryGetSettings<MotionBlur>(out motionBlur);
            if(motionBlur != null)
            {
                motionBlur.enabled.value = GameConfigSettings.MotionBlur;
            }

            ScreenSpaceReflections reflections;
            postProcessVolume.profile.TryGetSettings<ScreenSpaceReflections>(out reflections);
            if(reflections != null)
            {
                reflections.enabled.value = GameConfigSettings.Reflections;
            }
        }
    }
}
