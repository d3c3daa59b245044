// Stand-in for the post-processing package's volume, layer and profile (UnityEngine.Rendering.PostProcessing): settings kept as plain state,
// no image effect is applied.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile ownProfile;

        /// <summary>How strongly the volume's effects apply, 0..1.</summary>
        public float weight { get; set; } = 1f;

        /// <summary>The volume's profile; an empty one is made on first use when none was given.</summary>
        public PostProcessProfile profile
        {
            get
            {
                if (ownProfile == null)
                    ownProfile = ScriptableObject.CreateInstance<PostProcessProfile>();
                return ownProfile;
            }
            set { ownProfile = value; }
        }
    }

    public sealed class PostProcessLayer : MonoBehaviour
    {
        public enum Antialiasing
        {
            None,
            TemporalAntialiasing
        }

        public Antialiasing antialiasingMode { get; set; } = Antialiasing.None;
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        /// <summary>The effects of the profile (as the profile asset lists them).</summary>
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>The profile's effect of type T; false (and null) when the profile has none.</summary>
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings setting in settings)
                if (setting is T found)
                {
                    outSetting = found;
                    return true;
                }
            outSetting = null;
            return false;
        }
    }
}
