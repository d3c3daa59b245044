using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Object of the dungeon scene holding the HUD drawn in the world. When it wakes it publishes
    /// its world HUD, the one set in the inspector or else the first one under it, through the
    /// static HUDWorld; HUDWorld is null while no scene has one.
    /// </summary>
    public class HUDManager : MonoBehaviour
    {
        [SerializeField]
        private HUDWorld refHUDWorld;

        private static HUDManager instance;

        public static HUDWorld HUDWorld { get; private set; }

        private void Awake()
        {
            instance = this;
            if (refHUDWorld == null)
            {
                refHUDWorld = GetComponentInChildren<HUDWorld>(true);
            }
            HUDWorld = refHUDWorld;
        }

        private void OnDestroy()
        {
            // A newer scene may already have published its own world HUD.
            if (instance == this)
            {
                instance = null;
                HUDWorld = null;
            }
        }
    }
}
