using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Config asset for an equipment that can be unlocked (bought, rewarded or granted by the
    /// skill tree); its unlocked state is read from the save.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/Customization/Blueprint")]
    public class Blueprint : SerializedScriptableObject
    {
        /// <summary>
        /// Content the blueprint needs before it can be offered.
        /// </summary>
        public enum CONSTRAINT
        {
            NONE,
            DLC_HERETEK
        }

        /// <summary>
        /// NONE for equipment that is not a weapon; the game settings can keep only ranged or only
        /// melee weapons.
        /// </summary>
        public enum WEAPON_TYPE
        {
            NONE,
            RANGE,
            MELEE
        }

        public CONSTRAINT contraint;

        public WEAPON_TYPE weaponType;

        /// <summary>
        /// Weapons hitting an area are left out of the offers when the area weapon setting is off.
        /// </summary>
        public bool isWeaponAoe;

        [Range(0, 1)]
        public float quality;

        public int cost;

        /// <summary>
        /// Blueprint that must be unlocked first, or null when there is none.
        /// </summary>
        public Blueprint requireBlueprint;

        [SerializeField]
        [AssetsOnly]
        private Equipment equipment;

        public Equipment GetEquipment()
        {
            return equipment;
        }

        public bool IsUnlocked()
        {
            return SaveManager.Get().dataArk.tech.IsBlueprintUnlocked(this);
        }
    }
}
