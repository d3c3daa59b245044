using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Effect the Necrons gain when the awakening reaches a new level: the player buffs granted to
    /// the Necron side, with the text and icon shown in the awakening popup and gauge.
    /// </summary>
    [CreateAssetMenu(menuName = "Dungeon/Modifier")]
    public class DungeonModifier : SerializedScriptableObject
    {
        [I2LocTermsPopup]
        public string description;

        public Sprite icon;

        /// <summary>
        /// Given to the Necron player when the modifier activates.
        /// </summary>
        public List<BuffPlayer> necronsBuffs = new List<BuffPlayer>();

        public override string ToString()
        {
            return name;
        }
    }
}
