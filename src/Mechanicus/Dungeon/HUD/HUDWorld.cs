using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// The HUD drawn in the world over the board: the gamepad cursor, the tile glitches and the
    /// containers that objects shown over the board are parented to. GetHud finds them among its
    /// children, inactive ones included, in hierarchy order: the index picks among several of the
    /// same type.
    /// </summary>
    public class HUDWorld : MonoBehaviour
    {
        public enum HUD_INDEX
        {
            MAIN,
            SUB1,
            SUB2,
            SUB3
        }

        /// <summary>
        /// The index-th HUD element of type T, or null when there are fewer.
        /// </summary>
        public T GetHud<T>(HUD_INDEX index = HUD_INDEX.MAIN) where T : class
        {
            T[] huds = GetComponentsInChildren<T>(true);
            int position = (int)index;
            if (position < 0 || position >= huds.Length)
            {
                return null;
            }
            return huds[position];
        }
    }
}
