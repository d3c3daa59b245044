// Stand-in for the engine's Light (UnityEngine): a light source whose settings are kept and which lights nothing.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
