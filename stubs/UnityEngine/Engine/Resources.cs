// Stand-in for the engine's Resources (UnityEngine): the assets shipped under "Resources" folders, as a registry by path that the Player
// or a test fills with Register; loading reads the registry.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        /// <summary>Makes the asset loadable under the path (relative to a Resources folder, without extension, e.g. "Rooms/Room01").</summary>
        public static void Register(string path, Object asset)
        {
            string key = Normalize(path);
            assets.RemoveAll(pair => pair.Key == key && ReferenceEquals(pair.Value, asset));
            assets.Add(new KeyValuePair<string, Object>(key, asset));
        }

        /// <summary>Every registered asset of type T at the path or in the folder it names (and its sub-folders), in the order registered.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Normalize(path);
            return assets
                .Where(pair => folder.Length == 0 || pair.Key == folder || pair.Key.StartsWith(folder + "/"))
                .Select(pair => pair.Value as T)
                .Where(asset => asset != null)
                .ToArray();
        }

        static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }
    }
}
