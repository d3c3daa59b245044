// Stand-in for the engine's ILogger (UnityEngine): the log switch of a logger such as Debug.unityLogger.
namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }
}
