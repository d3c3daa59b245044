using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the servoskulls.
    /// </summary>
    public static class SearchNodeServoskullConstraints
    {
        /// <summary>
        /// The first place around the node that no servoskull following it takes; 0 when none
        /// follows it.
        /// </summary>
        public static int GetNextIndexPosition(Node node)
        {
            if (node == null)
            {
                return 0;
            }

            int index = 0;
            while (IsIndexTaken(node, index))
            {
                index++;
            }

            return index;
        }

        private static bool IsIndexTaken(Node node, int index)
        {
            foreach (NodeServoskull nodeServoskull in Search.NodeServoskull.GetAll())
            {
                if (nodeServoskull.data != null && nodeServoskull.data.Follow == node && nodeServoskull.data.followIndex == index)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
