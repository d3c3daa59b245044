using ZenveVik.AssetLibrary;
using ZenveVik.Utils.Fmod;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.Libraries
{
    /// <summary>
    /// Sounds of the Ark: the general ambience, made in Initialize and started and stopped with
    /// the hub, and the event paths of the hub musics and of the introduction's music, which are
    /// started through FmodConfig.
    /// </summary>
    [ScriptExecution(-9999)]
    // -------------------------------------------------------------------------
    public class ArkSoundLibrary : AssetLibrary
    {
        // -------------------------------------------------------------------------
        [SerializeField]
        private string ambGeneralEvent = "event:/Ambiance/M_Amb_Arche";

        public FmodEventInstance ambGeneral;

        // -------------------------------------------------------------------------
        public string musicHub = "event:/Music/M_Music_Hub";
        public string musicHub2 = "event:/Music/M_Music_Hub_2";
        public string musicHub3 = "event:/Music/M_Music_Hub_3";

        public string musicIntro = "event:/Music/M_Music_Intro";

        protected override void Initialize()
        {
            ambGeneral = new FmodEventInstance(ambGeneralEvent);
        }
    }
}
