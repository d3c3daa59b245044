using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Slot details and usability checks of one equipment instance.
    /// </summary>
    public interface IEquipmentInfo
    {
        /// <summary>
        /// Slot the equipment is plugged in, NONE when it is not plugged.
        /// </summary>
        SLOT Slot { get; set; }

        SLOT_ITEM SlotItem { get; set; }

        void SetEquipment(IEquipment equipment);

        /// <summary>
        /// First reason the equipment stops the skill, or NONE.
        /// </summary>
        ActionErrorConfig.ERROR CanUse(ISkill skill);
    }
}
