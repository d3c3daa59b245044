// Stand-in for the post-processing package's effect settings and their parameters (UnityEngine.Rendering.PostProcessing): values kept
// as plain state.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>One value of an effect and whether the profile overrides it.</summary>
    public class ParameterOverride<T>
    {
        public T value;

        public static implicit operator T(ParameterOverride<T> parameter)
        {
            return parameter.value;
        }
    }

    public sealed class BoolParameter : ParameterOverride<bool>
    {
    }

    public sealed class FloatParameter : ParameterOverride<float>
    {
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        /// <summary>Whether the effect takes part in rendering at all.</summary>
        public bool active = true;

        /// <summary>The effect's own on/off switch.</summary>
        public BoolParameter enabled = new BoolParameter();
    }

    public sealed class AmbientOcclusion : PostProcessEffectSettings
    {
    }

    public sealed class Bloom : PostProcessEffectSettings
    {
    }

    public sealed class MotionBlur : PostProcessEffectSettings
    {
    }

    public sealed class ScreenSpaceReflections : PostProcessEffectSettings
    {
    }

    public sealed class DepthOfField : PostProcessEffectSettings
    {
        /// <summary>Aperture (f-stop).</summary>
        public FloatParameter aperture = new FloatParameter { value = 5.6f };

        /// <summary>Focal length in millimetres.</summary>
        public FloatParameter focalLength = new FloatParameter { value = 50f };
    }
}
