using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes that use skills, and the servoskulls among them.
    /// </summary>
    public static class SearchINodeSkillableFactory
    {
        /// <summary>
        /// The servoskulls the unit owns, whether or not they follow it.
        /// </summary>
        public static List<NodeServoskull> GetServoskulls(INodePlayable owner)
        {
            List<NodeServoskull> servoskulls = new List<NodeServoskull>();
            if (owner == null)
            {
                return servoskulls;
            }

            foreach (NodeServoskull nodeServoskull in Search.NodeServoskull.GetAll())
            {
                if (nodeServoskull.data != null && nodeServoskull.data.Owner != null && ReferenceEquals(nodeServoskull.data.Owner, owner))
                {
                    servoskulls.Add(nodeServoskull);
                }
            }

            return servoskulls;
        }
    }
}
