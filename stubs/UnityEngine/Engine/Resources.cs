// Stand-in for the engine's Resources (UnityEngine): the assets shipped under "Resources" folders. None are shipped
// here, so loading finds nothing.
namespace UnityEngine
{
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return new T[0];
        }
    }
}
