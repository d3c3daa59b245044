using UnityEngine;

namespace Mechanicus.Dungeon.UI {
    /// <summary>
    /// Holds the image a reward icon entry shows.
    /// </summary>
    public class UIExploEventActionRewardIcon : MonoBehaviour {
        public UnityEngine.UI.Image icon;
    }
}
