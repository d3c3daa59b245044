/*
 * Lets the xenarite boss summon up to two servitors onto random walkable nodes found by its
 * skill's target search. After a camera, animation and prayer VFX intro, each servitor is copied
 * from the boss's servitor template. It is then spawned below the map, shown, and teleported with
 * sounds and a spawn VFX onto its node. That node is marked unwalkable, the servitor is refreshed
 * and added to the turn order. Waits for an empty timeline split the sequence, and the shared
 * skill-execute flow runs last.
 */
using System.Collections;
using System.Collections.Generic;

using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

using Sirenix.Serialization;

using UnityEngine;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillXenariteBossReinforcement : TaskINodeSkillableSkillExecute {
		public TaskSkillXenariteBossReinforcement() {}

		public TaskSkillXenariteBossReinforcement(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		public override IEnumerator Execute() {
			// Non-boss casters leave here without running base.Execute. The same happens when no
			// node is free or a template copy fails.
			if (!(item is NodeXenariteBoss nodeXenariteBoss)) {
				yield break;
			}

			var search = new TargetDestroyableSearch(
				item,
				skill.Get<SkillBehaviourTarget>().GetDefaultInfo()
			);
			search.SearchTarget(true);

			var availableGridNodes = new List<GridNode>();

			// Only non-null, walkable nodes from the search become spawn candidates.
			foreach (var nodes in search.GetNodes()) {
				if (nodes == null || !nodes.Walkable) {
					continue;
				}

				availableGridNodes.Add(nodes);
			}

			if (availableGridNodes.Count == 0) {
				yield break;
			}

			// Shuffling and then taking the first entries picks spawn nodes at random without
			// repeats.
			availableGridNodes.Shuffle();

			AppendStep(
				new StepCameraCenter(
					BattleManager.engine3D.containerCamera,
					item.GetCenterPosition()
				).DisableControlCamera()
			);
			AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Action));
			AppendStep(new StepWait(1.2f));
			AppendStep(
				new StepVFXPlay<VFX>(
					AssetLibrary.Get<VFXLibrary>().prayerUsed,
					item.GetCenterPosition()
				)
			);

			yield return WaitUntilTimelineEmpty.Default;

			// Spawns at most two servitors. With five candidates, indices 0 and 1 are used; with
			// one candidate, i = 1 meets Count <= 1 and the loop stops.
			for (int i = 0; i < 2; i++) {
				if (availableGridNodes.Count <= i) {
					break;
				}

				GridNode spawnGridNode = availableGridNodes[i];

				// Each servitor is a fresh serialization copy of the boss's servitor template.
				XenariteServitor entityServitor =
					SerializationUtility.CreateCopy(nodeXenariteBoss.data.servitorStaticEntity) as
						XenariteServitor;

				// A template that is not a XenariteServitor ends the whole task, even after a
				// first servitor has spawned, and skips the base flow.
				if (entityServitor == null) {
					yield break;
				}

				AppendStep(
					new StepCameraCenter(
						BattleManager.engine3D.containerCamera,
						spawnGridNode.Position
					).DisableControlCamera()
				);

				entityServitor.Reset();
				// The servitor is spawned at Vector3.down * 100, 100 units below the origin,
				// before being shown and teleported onto its node.
				yield return Execute(new TaskEntitySpawnFactory(entityServitor, Vector3.down * 100));

				AppendStep(new StepGameObjectShow(entityServitor.Node.gameObject));

				yield return WaitUntilTimelineEmpty.Default;

				AppendStep(
					new StepFmodEventPlayOneShot(
						"event:/ANIMATIONS_PERSONNAGES/M_Anim_Perso_VFX_Teleportation_OUT",
						0.2f
					)
				);
				AppendStep(new StepWait(0.2f));
				AppendStep(
					new StepFmodEventPlayOneShot(
						"event:/ANIMATIONS_PERSONNAGES/FIREBALL_STATIC/M_Anim_FireballStatic_Appears",
						0f
					)
				);
				AppendStep(
					new StepFmodEventPlayOneShot(
						"event:/ANIMATIONS_PERSONNAGES/FIREBALL_STATIC/M_Anim_FireballStatic_Appears_REVERB_2d",
						0f
					)
				);
				AppendStep(new StepWait(0.4f));

				yield return new CustomWaitForNextFrame();

				AddAction(new ActionINodeTeleport(entityServitor.Node, spawnGridNode.Position));

				AppendStep(
					new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().spawnUnits, entityServitor.Node.GetCenterPosition())
				);
				AppendStep(new StepNodeTeleport(entityServitor.Node));

				// The 1x1 grid node at the spawn position is marked unwalkable once the servitor
				// is placed there.
				GridNode entityGridNode = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1)
					.GetNode(
						spawnGridNode.Position
					);

				AddAction(
					new ActionGridNodeWalkable(
						entityGridNode,
						false
					)
				);

				yield return Execute(new TaskNodeRefreshState(entityServitor.Node.Node, true, true));

				AppendStep(new StepWait(0.5f));
				// The servitor joins the turn manager only after its node refresh and a
				// half-second pause.
				AddAction(
					new ActionTurnEntityAdd(
						BattleManager.TurnManager,
						entityServitor.Node
					)
				);
			}

			yield return WaitUntilTimelineEmpty.Default;

			// Trigger events on the boss's node are cleaned before the shared execute flow runs.
			AppendStep(new StepNodeCleanTriggerEvents(item.Get()));

			yield return base.Execute();
		}
	}
}
