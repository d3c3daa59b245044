using System;
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// The blueprint a piece of gear shown in the hub comes from, e.g. a shop offer; gear already
    /// owned has none.
    /// </summary>
    [Serializable]
    public class BlueprintData
    {
        public Blueprint blueprint;

        public BlueprintData()
        {
        }

        public BlueprintData(Blueprint blueprint)
        {
            this.blueprint = blueprint;
        }

        public Equipment GetEquipment()
        {
            return blueprint != null ? blueprint.GetEquipment() : null;
        }

        public int GetCost()
        {
            return blueprint != null ? blueprint.cost : 0;
        }

        public bool IsUnlocked()
        {
            return blueprint != null && blueprint.IsUnlocked();
        }
    }
}
