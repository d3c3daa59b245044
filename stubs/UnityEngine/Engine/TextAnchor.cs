// Stand-in for the engine's TextAnchor (UnityEngine): where text or layout children sit in their box.
namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleLeft,
        MiddleCenter
    }
}
