using System;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the thrones of the necron lords.
    /// </summary>
    public static class SearchNodeThroneConstraints
    {
        /// <summary>
        /// Whether a throne of the battle room holds the unit with that scene guid.
        /// </summary>
        public static bool HasLord(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return false;
            }

            foreach (NodeThrone nodeThrone in Search.NodeThrones.GetAll())
            {
                if (nodeThrone.HasLord(guid))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
