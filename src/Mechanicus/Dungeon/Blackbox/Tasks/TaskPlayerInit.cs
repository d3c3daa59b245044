using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Makes the node of a side for the expedition (or takes the one it already has): an object
    /// under the dungeon holding the player's data, buffs and statistics, prepared, initialized and
    /// known to the dungeon. With saved data, the node then gets the saved state of the side.
    /// </summary>
    public class TaskPlayerInit : TaskItem<Player>
    {
        private SavedNode savedNode;

        /// <summary>
        /// The node of the side, known once the task ran.
        /// </summary>
        public NodePlayer nodePlayer;

        public TaskPlayerInit(Player player) : base(player)
        {
        }

        /// <summary>
        /// The saved state given to the node once it is made; null gives it a fresh state.
        /// </summary>
        public TaskPlayerInit InjectData(SavedNode savedNode)
        {
            this.savedNode = savedNode;
            return this;
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            nodePlayer = item.Faction != null ? DungeonManager.GetPlayer(item.Faction.type) : null;
            if (nodePlayer == null || nodePlayer.GetPlayer() != item)
            {
                GameObject go = new GameObject(item.name);
                if (DungeonManager.go != null)
                {
                    go.transform.SetParent(DungeonManager.go.transform, false);
                }

                go.AddComponent<Node>();
                nodePlayer = go.AddComponent<NodePlayer>();
            }

            nodePlayer.data.player = item;
            yield return Execute(new TaskObjectInitialize(nodePlayer.gameObject));
            DungeonManager.AddPlayer(nodePlayer);

            if (savedNode == null || savedNode.data == null)
            {
                yield break;
            }

            yield return Execute(new TaskInjectNodeData(nodePlayer, savedNode));

            // The loaded statistics follow the kills of the side from now on.
            if (nodePlayer.data != null && nodePlayer.data.statistics != null && item.Faction != null && item.Faction.type == Faction.TYPE.MECHANICUS)
            {
                nodePlayer.data.statistics.SetPlayer(item);
                nodePlayer.data.statistics.StartListen();
            }
        }

        protected override string AddToStringInfo()
        {
            return "saved: " + (savedNode != null);
        }
    }
}
