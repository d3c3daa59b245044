/*
 * Runs a servoskull attach skill. It flies the skull along a given path to a target node and makes
 * the skull follow it, with a custom behaviour that plays a scan effect, reveals life and collects
 * tactical points. If the target allows it, the skull then flies back to what it followed before.
 * The target lookups are cached in fields by Execute before any movement, because the later
 * coroutines read them. Afterwards the turn UI is refreshed and the camera is centred on the item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.PathFinding;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;
using Pathfinding;
using UnityEngine;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using Mechanicus.ArkMechanicus.UI;
using FMODUnity;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskSkillServoskullAttachExecute : TaskSkillServoskullExecute
	{
		private GridPath gridPath;
		private Node follow;
		private INodeDestroyable nodeDestroyable;
		private INodeTacticalPointCollectable nodeCollectable;
		private INodeBuffable itemNodeBuffable;
		
		/// <summary>
		/// The node the skull returns to. It is captured before the skull moves, and falls back to
		/// the owner's node.
		/// </summary>
		private Node previousFollow;

		/// <summary>
		/// With this constructor follow stays null, so Execute stops at once.
		/// </summary>
		public TaskSkillServoskullAttachExecute()
		{
		}

		public TaskSkillServoskullAttachExecute(INodeSkillable nodeSkillable, ISkill skill, GridPath gridPath, Node follow) : base(nodeSkillable, skill)
		{
			this.gridPath = gridPath;
			this.follow = follow;
		}

		public override IEnumerator Execute()
		{
			if (follow == null)
			{
				yield break;
			}
			
			// Any of these may be null. CanGoBack, RevealLife and Collect each check for null
			// before using them.
			itemNodeBuffable = item as INodeBuffable;
			nodeDestroyable = follow.GetComponent<INodeDestroyable>();
			nodeCollectable = follow.GetComponent<INodeTacticalPointCollectable>();
			
			yield return base.Execute();

			if (nodeServoskull == null || nodeServoskull.data == null || nodeServoskull.data.Owner == null)
			{
				yield break;
			}

			// This must be read before Go replaces the skull's Follow with the target.
			previousFollow = nodeServoskull.data.Follow;
			if (previousFollow == null)
			{
				previousFollow = nodeServoskull.data.Owner.Node;
			}
			
			yield return new CustomWaitForNextFrame();

			yield return Go(gridPath, follow, CustomBehaviour);
			yield return GoBack();
			
			AppendStep(new StepUITurnEntitiesRefresh());
			AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition()));
		}

		private IEnumerator Go(GridPath path, Node nodeToFollow, System.Func<IEnumerator> customBehaviour)
		{
			// The skull's current world height is added to every grid point so it keeps flying at
			// that height.
			float offsetY = servoskull.Get().transform.position.y;
			AddAction(new ActionINodeSkillableMoveBeganFactory(servoskull));
			// The move-began action ends the current follow, and the path is only built once that
			// has happened.
			yield return new WaitUntil(() => !nodeServoskull.IsFollow());
			
			float timeMaxInSecond = 1.5f;
			// Speed is capped so the trip takes at most 1.5 s unless the skull is faster. For a
			// distance of 6, speedMax is 4: a default speed of 3 gives 4 (1.5 s), and a default of
			// 5 gives 5 (1.2 s).
			float speedMax = path.GetDistance() / timeMaxInSecond;
			float speedDefault = servoskull.GetAttributes().GetValue<AttributeMovementSpeed>();
			float speed = Mathf.Max(speedMax, speedDefault);
			
			List<Vector3> defPath = new List<Vector3>();
			
			foreach (Vector3 c in path.GetVectorPath())
			{
				// On the outbound path, points equal to its first point are skipped; the y offset
				// keeps the skull at its current flying height above the grid points.
				if (ReferenceEquals(path, gridPath) && c == gridPath.GetVectorPath().First())
				{
					continue;
				}
				
				Vector3 c2 = c;
				c2.y += offsetY;
				defPath.Add(c2);
			}
			
			// If every point was skipped, the destination stays the current position and the move
			// step gets an empty list.
			Vector3 dest = servoskull.Position;
			if (defPath.Count != 0)
			{
				dest = defPath.Last();
			}
			// The logical position changes now, while the visible movement plays later as a
			// timeline step.
			Apply(new GameEffectINodeChangePosition(servoskull, dest));
			
			AppendStep(new StepINodeMove(servoskull, defPath, speed));
			AddAction(new ActionINodeSkillableMoveEndedFactory(servoskull));
			
			// The follow is set only after the movement has played out.
			yield return WaitUntilTimelineEmpty.Default;
			yield return Execute(new TaskNodeServoskullFollowSet(nodeServoskull, nodeToFollow, customBehaviour));
			yield return Execute(new TaskNodeRefreshState(servoskull.GetINodeControllable().Get()));
			yield return WaitUntilTimelineEmpty.Default;
		}
		
		private bool CanGoBack()
		{
			// The skull returns only from a non-Mechanicus destroyable or a collectable. Otherwise
			// it stays attached to the target.
			if (nodeDestroyable != null && !nodeDestroyable.IsMechanicus())
			{
				return true;
			}

			if (nodeCollectable != null)
			{
				return true;
			}
			return false;
		}
		
		private IEnumerator GoBack()
		{
			if (!CanGoBack())
			{
				yield break;
			}

			INodeMovable nodeMoveable = nodeServoskull;
			// The return path is built on the flying grid from the target's grid node to the
			// previous follow's node. Its first node is dropped and the seeker modifiers are then
			// applied.
			GridPath backPath = GridPath.CalculatePath(nodeMoveable, BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_Flying), BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_Flying).GetNode(follow.data.GetGridNode().Position), BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_Flying).GetNode(previousFollow.data.GetGridNode().Position));
			backPath.RemoveFirst();
			backPath.ApplyModifiers(nodeServoskull.GetSeeker());

			// The skip filter in Go only matches the outbound gridPath, so it does not apply here.
			// No custom behaviour runs on return.
			yield return Go(backPath, previousFollow, null);
		}

		private IEnumerator CustomBehaviour()
		{
			// The scan effect is parented to the model so it moves with the skull.
			AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().servoskullScanObject, nodeServoskull.Model.transform.position).SetParent(nodeServoskull.Model.transform));
			yield return RevealLife();
			yield return Collect();
		}

		private IEnumerator RevealLife()
		{
			if (nodeDestroyable == null || !nodeDestroyable.IsScannable())
			{
				yield break;
			}
			
			AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Servoskull_fight/M_sfx_Servoskull_Scanne", servoskull.Get().gameObject));
			AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericDebuffAdded, nodeDestroyable.GetCenterPosition()));
			
			AddAction(new ActionINodeDestroyableRevealLife(nodeDestroyable));
			
			//GUI Story
			yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
				AssetLibrary.Get<StoryLibrary>().tutoBattleNecronRevealLife.messages,
				SaveManager.Get().dataArk.story.tutoBattleNecronRevealLife));
		}

		private IEnumerator Collect()
		{
			if (nodeCollectable == null || !SearchINodeTacticalPointCollectableConstraints.CanBeCollected(nodeCollectable))
			{
				yield break;
			}

			// One point is collected by default, or all of the node's points with
			// BuffServoskullExtract, clamped to the empty cognition slots. For example, 3 points
			// with the buff and 2 empty slots gives 2; no empty slots gives 0 and nothing is
			// collected.
			int nbCognition = 1;
			
			if (itemNodeBuffable != null && itemNodeBuffable.GetBuffs().Get<BuffServoskullExtract>() != null)
			{
				nbCognition = nodeCollectable.GetTacticalPoint();
			}
			
			nbCognition = Mathf.Clamp(nbCognition, 0, SearchNodePlayerConstraints.GetEmptyCognition());
			if (nbCognition == 0)
			{
				yield break;
			}

			AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Servoskull_fight/M_sfx_Servoskull_Scanne", servoskull.Get().gameObject));
			yield return Execute(new TaskINodeTacticalPointCollect(nodeCollectable, nodeServoskull, nbCognition));
		}
	}
}
