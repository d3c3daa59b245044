using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes of the scene, found by state or by scene guid.
    /// </summary>
    public static class SearchNodeFactory
    {
        /// <summary>
        /// The nodes whose object is active.
        /// </summary>
        public static List<Node> GetAllActive()
        {
            return Search.Nodes.FindAll(SearchNodeConstraints.IsAvailable);
        }

        /// <summary>
        /// The node with the scene guid, or null.
        /// </summary>
        public static Node GetNode(Guid guid)
        {
            if (guid == Guid.Empty)
            {
                return null;
            }

            return Search.Nodes.Find(node => node.UniqueId != null && node.UniqueId.GetGuid() == guid);
        }

        /// <summary>
        /// The component of the node with the scene guid, such as its INodeBuffable side; null
        /// when there is no such node or it has no such component.
        /// </summary>
        public static T GetNode<T>(Guid guid) where T : class
        {
            Node node = GetNode(guid);
            if (node == null)
            {
                return null;
            }

            T component = node.GetComponent<T>();
            return component;
        }
    }
}
