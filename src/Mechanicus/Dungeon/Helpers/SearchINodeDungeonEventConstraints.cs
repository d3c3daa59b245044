using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the events of the exploration map.
    /// </summary>
    public static class SearchINodeDungeonEventConstraints
    {
        public static bool IsEnded(INodeDungeonEvent nodeEvent)
        {
            return nodeEvent == null || nodeEvent.IsEnded;
        }

        /// <summary>
        /// An event that is set up and not over yet can be run.
        /// </summary>
        public static bool CanExecute(INodeDungeonEvent nodeEvent)
        {
            return nodeEvent != null && nodeEvent.GetDungeonEvent() != null && !nodeEvent.IsEnded;
        }

        /// <summary>
        /// An event that runs by itself when the squad stands in its room: one marked to run
        /// automatically, not started yet.
        /// </summary>
        public static bool CanAutoExecute(INodeDungeonEvent nodeEvent)
        {
            if (!CanExecute(nodeEvent) || nodeEvent.IsStarted || !nodeEvent.GetDungeonEvent().autoExecute)
            {
                return false;
            }

            NodePlayer mechanicus = DungeonManager.GetMechanicus();
            return mechanicus == null || mechanicus.data == null || mechanicus.data.room == nodeEvent.GetRoom();
        }
    }
}
