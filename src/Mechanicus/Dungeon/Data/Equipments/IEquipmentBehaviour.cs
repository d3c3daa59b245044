using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Part of an equipment's behaviour. Each EquipmentInstance owns copies of its asset's
    /// behaviours (shared between cached instances), bound through Initialize or Load. State that
    /// must be saved lives in a data object of GetDataType, kept by the instance's EquipmentData.
    /// </summary>
    public interface IEquipmentBehaviour
    {
        void Initialize(IEquipment equipment);

        void Load(IEquipment equipment);

        /// <summary>
        /// Type of the saved data the behaviour needs, or null when it keeps none.
        /// </summary>
        Type GetDataType();

        /// <summary>
        /// Skills the equipment gives its owner through this behaviour.
        /// </summary>
        IEnumerable<ISkill> GetAdditionalSkills();
    }
}
