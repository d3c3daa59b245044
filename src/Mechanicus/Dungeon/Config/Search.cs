/*
 * Keeps one static search container per kind of dungeon node, area or node interface, so other
 * code shares a single lookup per category. Clean and Clear each call into all 25 containers in
 * the same order. What each call does to a container's data is defined by the container classes
 * themselves. The containers are static, so they last for the whole session instead of being
 * rebuilt per level; the only resets made here go through these two methods.
 */
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Config
{
    public static class Search
    {
        /// <summary>
        /// Clean all finding dict when a level is prepared
        /// </summary>
        public static void Clean()
        {
            // The concrete node containers come first, then the interface-based ones, then the
            // platform, area, save and prop containers; Clear follows the same sequence.
            Nodes.Clean();
            NodeScarabs.Clean();
            NodeScarabsTrap.Clean();
            NodeBarriers.Clean();
            NodeBarrierWalls.Clean();
            NodeServoskull.Clean();
            INodeControllables.Clean();
            INodeNoospherables.Clean();
            INodeBuffables.Clean();
            INodeSkillables.Clean();
            INodeDestroyables.Clean();
            INodeTacticalPointCollectables.Clean();
            INodeInteractives.Clean();
            INodeAwakables.Clean();
            IRoomItems.Clean();
            FlyingPlatforms.Clean();
            IPlatforms.Clean();
            LivingMetals.Clean();
            INodeContainers.Clean();
            IAreaTriggers.Clean();
            IAreaSpawns.Clean();
            AreaSpawnEnemies.Clean();
            INodeSaveables.Clean();
            NodeThrones.Clean();
            NodeNecronProps.Clean();
        }

        /// <summary>
        /// Clear all finding dict when a game is ended
        /// </summary>
        public static void Clear()
        {
            Nodes.Clear();
            NodeScarabs.Clear();
            NodeScarabsTrap.Clear();
            NodeBarriers.Clear();
            NodeBarrierWalls.Clear();
            NodeServoskull.Clear();
            INodeControllables.Clear();
            INodeNoospherables.Clear();
            INodeBuffables.Clear();
            INodeSkillables.Clear();
            INodeDestroyables.Clear();
            INodeTacticalPointCollectables.Clear();
            INodeInteractives.Clear();
            INodeAwakables.Clear();
            IRoomItems.Clear();
            FlyingPlatforms.Clear();
            IPlatforms.Clear();
            LivingMetals.Clear();
            INodeContainers.Clear();
            IAreaTriggers.Clear();
            IAreaSpawns.Clear();
            AreaSpawnEnemies.Clear();
            INodeSaveables.Clear();
            NodeThrones.Clear();
            NodeNecronProps.Clear();
        }

        /// <summary>
        /// Static field initialisers run before these fields are first accessed, so every container
        /// exists by the time Clean or Clear reaches it.
        /// </summary>
        public static SearchNodeContainer Nodes = new SearchNodeContainer();
        public static SearchNodeScarabsContainer NodeScarabs = new SearchNodeScarabsContainer();
        public static SearchNodeScarabsTrapContainer NodeScarabsTrap = new SearchNodeScarabsTrapContainer();
        public static SearchNodeBarrierContainer NodeBarriers = new SearchNodeBarrierContainer();
        public static SearchNodeBarrierWallContainer NodeBarrierWalls = new SearchNodeBarrierWallContainer();
        public static SearchNodeServoskullContainer NodeServoskull = new SearchNodeServoskullContainer();
        public static SearchINodeControllableContainer INodeControllables = new SearchINodeControllableContainer();
        public static SearchINodeNoospherableContainer INodeNoospherables = new SearchINodeNoospherableContainer();
        public static SearchINodeBuffableContainer INodeBuffables = new SearchINodeBuffableContainer();
        public static SearchINodeSkillableContainer INodeSkillables = new SearchINodeSkillableContainer();
        public static SearchINodeDestroyableContainer INodeDestroyables = new SearchINodeDestroyableContainer();
        public static SearchINodeTacticalPointCollectableContainer INodeTacticalPointCollectables = new SearchINodeTacticalPointCollectableContainer();
        public static SearchINodeInteractiveContainer INodeInteractives = new SearchINodeInteractiveContainer();
        public static SearchINodeAwakableContainer INodeAwakables = new SearchINodeAwakableContainer();
        public static SearchIRoomItemContainer IRoomItems = new SearchIRoomItemContainer();
        public static SearchFlyingPlatformContainer FlyingPlatforms = new SearchFlyingPlatformContainer();
        public static SearchIPlatformContainer IPlatforms = new SearchIPlatformContainer();
        public static SearchLivingMetalContainer LivingMetals = new SearchLivingMetalContainer();
        public static SearchINodeContainerContainer INodeContainers = new SearchINodeContainerContainer();
        public static SearchIAreaTriggerContainer IAreaTriggers = new SearchIAreaTriggerContainer();
        public static SearchIAreaSpawnContainer IAreaSpawns = new SearchIAreaSpawnContainer();
        public static SearchAreaSpawnEnemyContainer AreaSpawnEnemies = new SearchAreaSpawnEnemyContainer();
        public static SearchINodeSaveableContainer INodeSaveables = new SearchINodeSaveableContainer();
        public static SearchNodeThroneContainer NodeThrones = new SearchNodeThroneContainer();
        public static SearchNodeNecronPropsContainer NodeNecronProps = new SearchNodeNecronPropsContainer();

    }
}
