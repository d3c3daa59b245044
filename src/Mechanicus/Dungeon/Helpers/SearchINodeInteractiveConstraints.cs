using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the interactive nodes. A sarcophagus is active while its data says so and can
    /// run until it is used; an emerging platform is active and can run until it has come up,
    /// and may run by itself when the squad enters its room or at given full turns. Any other
    /// interactive node is active while its object is.
    /// </summary>
    public static class SearchINodeInteractiveConstraints
    {
        public static bool IsActive(INodeInteractive nodeInteractive)
        {
            if (nodeInteractive == null)
            {
                return false;
            }

            NodeSarcophagus sarcophagus = nodeInteractive as NodeSarcophagus;
            if (sarcophagus != null)
            {
                return sarcophagus.IsActive();
            }

            EmergePlatform platform = nodeInteractive as EmergePlatform;
            if (platform != null)
            {
                return !platform.data.isEmerged;
            }

            return SearchAllConstraints.Active(nodeInteractive);
        }

        public static bool CanExecute(INodeInteractive nodeInteractive)
        {
            if (!IsActive(nodeInteractive))
            {
                return false;
            }

            NodeSarcophagus sarcophagus = nodeInteractive as NodeSarcophagus;
            if (sarcophagus != null)
            {
                return sarcophagus.CanExecute();
            }

            return true;
        }

        public static bool CanAutoExecuteWhenEnterRoom(INodeInteractive nodeInteractive)
        {
            EmergePlatform platform = nodeInteractive as EmergePlatform;
            return platform != null && CanExecute(platform) && platform.data.autoExecuteWhenEnterRoom;
        }

        /// <summary>
        /// Whether the node runs by itself at the start of that full turn.
        /// </summary>
        public static bool CanAutoExecuteAtFullTurn(INodeInteractive nodeInteractive, int fullTurn)
        {
            EmergePlatform platform = nodeInteractive as EmergePlatform;
            return platform != null && CanExecute(platform) && platform.data.IsExecutedAtFullTurn(fullTurn);
        }
    }
}
