/*
 * Spawns each Mechanicus entity that DungeonManager lists for spawning and leaves it registered
 * with the dungeon but inactive and hidden. All steps for one entity share one timeline layer,
 * which comes from that entity's position in the loop.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using System.Collections;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploSpawnMechanicusEntities : Task
	{
		public TaskExploSpawnMechanicusEntities() { }

		public override IEnumerator Execute()
		{
			var entities = DungeonManager.GetEntitiesToSpawn();
            var j = 0;

            foreach (var kv in entities)
			{
                var mechanicusEntity = kv.Key;
                var data = kv.Value;
                // The layer comes from the running index and goes to every step for this entity,
                // including the spawn below at (10000, 10000, 10000).
                var layer = TimelineConfig.GetCharacterLayer(j);

                //SPAWN PLATFORM
                yield return Execute(new TaskEntitySpawnFactory(
                        mechanicusEntity,
                        Vector3.one * 10000,
                        entityData: data
                        )
                    .AddParam(BlackboxConfig.PARAMS.STEP_LAYER, layer)
                );


				//INIT
				if (mechanicusEntity.GetNodeControllable() is INodeDestroyable nodeDestroyable)
				{
					// Only a controllable node that is also destroyable gets this init.
					yield return Execute(new TaskINodeDestroyableInit(nodeDestroyable)
						.AddParam(BlackboxConfig.PARAMS.STEP_LAYER, layer)
					);
				}

                var nodeControllable = mechanicusEntity.GetNodeControllable();
                if (nodeControllable != null)
                {
                    // The controllable node is set inactive before the entity is added to the
                    // dungeon.
                    this.AddAction<Action>(
                            new ActionINodeControllableSetActive(nodeControllable, false)
                        .AddParam(BlackboxConfig.PARAMS.STEP_LAYER, layer)
                        );
                }


				this.AddAction<Action>(
					new ActionDungeonMechanicusEntityAdd(mechanicusEntity.GetNodeControllable())
						.AddParam(BlackboxConfig.PARAMS.STEP_LAYER, layer)
				);

				AppendStep(
				    new StepGameObjectHide(mechanicusEntity.GetNode().Get().gameObject),
                        layer
                );

				// j counts the entities handled so far, which gives the next entity its layer.
				j++;
            }
		}
	}
}
