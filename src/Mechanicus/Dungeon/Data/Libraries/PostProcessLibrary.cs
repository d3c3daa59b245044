/*
 * Holds the default and noosphere post-process volumes; ExecuteInEditMode makes its callbacks run
 * in the editor as well.
 */
using ZenveVik.AssetLibrary;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    [ExecuteInEditMode]
    public class PostProcessLibrary : AssetLibrary
    {
        public PostProcessVolume defaultPostProcess;
        public PostProcessVolume noospherePostProcess;
    }
}
