using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the battle as a whole.
    /// </summary>
    public static class SearchBattleConstraints
    {
        /// <summary>
        /// Whether a living techpriest of the Mechanicus still fights in the battle.
        /// </summary>
        public static bool HasTechpriests()
        {
            NodePlayer mechanicus = DungeonManager.GetMechanicus();
            Player player = mechanicus != null ? mechanicus.GetPlayer() : null;
            foreach (INodeControllable nodeControllable in SearchINodeControllableFactory.GetAllActiveAlive(player))
            {
                if (nodeControllable.IsTechpriest())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
