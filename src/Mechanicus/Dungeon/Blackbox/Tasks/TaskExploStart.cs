using System.Collections;
using System.Linq;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Starts (or resumes) the exploration in a room: the exploration camera takes over, the
	/// squad's markers are placed in the room, the squad enters it (with the mission intro the
	/// first time) and the exploration interface comes up. Then the room's events run or the
	/// player gets the hand, unless a saved battle is about to be resumed.
	/// </summary>
	public class TaskExploStart : TaskItem<RoomTile>
	{
		private readonly bool isBattleResumed;

		public TaskExploStart(RoomTile startRoom, bool isBattleResumed) : base(startRoom)
		{
			this.isBattleResumed = isBattleResumed;
		}

		public override IEnumerator Execute()
		{
			Map map = DungeonManager.map;
			if (item == null || map == null)
			{
				yield break;
			}

			yield return WaitUntilTimelineEmpty.Default;

			if (DungeonManager.engine3D != null && DungeonManager.engine3D.containerCamera != null)
			{
				BlackboxManager.SetCamera(DungeonManager.engine3D.containerCamera);
				AppendStep(new StepCameraBounds(DungeonManager.engine3D.containerCamera));
			}

			// Markers are not saved: a loaded expedition places them again.
			UIDungeonLibrary uiLibrary = AssetLibrary.Get<UIDungeonLibrary>();
			if (uiLibrary != null && uiLibrary.prefabPointerMechanicus != null && !map.GetMechanicusPointers().Any())
			{
				foreach (INodePlayable nodePlayable in DungeonManager.GetAllMechanicusPlayableNotDead())
				{
					INodeControllable nodeControllable = nodePlayable as INodeControllable;
					if (nodeControllable == null)
					{
						continue;
					}

					yield return Execute(new TaskMapPointerAdd(map, item.GetPosition(), uiLibrary.prefabPointerMechanicus, nodeControllable));
				}
			}

			yield return Execute(new TaskMapGoToRoom(map, item.GetPosition(), true));

			AppendStep(new StepUIExploControlShow());
			AppendStep(new StepUIEventIndicatorInitialize());
			if (DungeonManager.mission != null && !DungeonManager.mission.IsMissionDlcHeretek())
			{
				AppendStep(new StepUIDungeonAwakeShow());
			}

			yield return Execute(new TaskDungeonObjectivesRefresh(DungeonManager.mission));

			// The load goes on with the saved battle.
			if (isBattleResumed)
			{
				yield break;
			}

			yield return Execute(new TaskExploRefreshIdle());
		}

		protected override string AddToStringInfo()
		{
			return "battle resumed: " + isBattleResumed;
		}
	}
}
