// Stand-in for the engine's ISerializationCallbackReceiver (UnityEngine): an object told before it is saved and after it is loaded.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
