/*
 * A ScriptableObject asset that holds a single buff icon sprite and can be created from the
 * Buff/Icon asset menu.
 */
using Mechanicus.Dungeon.HUD;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs
{
    [CreateAssetMenu(menuName = "Buff/Icon")]
    public class BuffIconData : ScriptableObject
    {
        public Sprite icon;
    }
}
