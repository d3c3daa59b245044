using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Takes a node of the battle out of play: it leaves every search list, and its unique id is
    /// kept by the battle so that loading the battle removes it again. Destroying the object is up
    /// to the caller.
    /// </summary>
    public class ActionNodeDespawn : ActionItem<Node>
    {
        public ActionNodeDespawn(Node node) : base(node)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            Despawn(item.GetComponent<INode>());
        }

        public override void ManageSteps()
        {
        }

        /// <summary>
        /// Despawns the node and records its unique id, once, in the battle's despawned nodes.
        /// </summary>
        public static void Despawn(INode node)
        {
            if (node == null)
            {
                return;
            }

            node.Despawn();

            Node sceneNode = node.Get();
            if (sceneNode == null || sceneNode.UniqueId == null)
            {
                return;
            }

            System.Guid guid = sceneNode.UniqueId.GetGuid();
            if (!BattleManager.despawnedNodesGuid.Contains(guid))
            {
                BattleManager.despawnedNodesGuid.Add(guid);
            }
        }
    }
}
