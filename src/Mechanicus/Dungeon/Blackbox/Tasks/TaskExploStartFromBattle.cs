using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Back on the map after a battle. A lost battle ends the mission; otherwise the exploration
	/// comes back where the squad stands, the game is saved, and the event that led to the battle
	/// goes on with its victory actions and dialog (or the player gets the hand).
	/// </summary>
	public class TaskExploStartFromBattle : TaskItem<BattleData>
	{
		public TaskExploStartFromBattle(BattleData battleData) : base(battleData)
		{
		}

		public override IEnumerator Execute()
		{
			yield return WaitUntilTimelineEmpty.Default;

			if (DungeonManager.engine3D != null && DungeonManager.engine3D.containerCamera != null)
			{
				BlackboxManager.SetCamera(DungeonManager.engine3D.containerCamera);
				AppendStep(new StepCameraBounds(DungeonManager.engine3D.containerCamera));

				RoomTile room = DungeonManager.map != null && DungeonManager.GetMechanicus() != null ? DungeonManager.map.GetRoom(DungeonManager.GetMechanicus().data.room) : null;
				if (room != null)
				{
					AppendStep(new StepCameraCenter(DungeonManager.engine3D.containerCamera, room.transform.position));
				}
			}

			// Any other state than a defeat, a skipped battle among them, goes on as a victory.
			if (item != null && item.state == BattleManager.STATE.DEFEAT)
			{
				yield return Execute(new TaskExploDefeat());
				yield break;
			}

			AppendStep(new StepExplorationFmodMusicStart());
			AppendStep(new StepUICharactersSet(DungeonManager.GetAllMechanicusPlayableNotDead()));
			AppendStep(new StepUIExploControlShow());
			if (DungeonManager.mission != null && !DungeonManager.mission.IsMissionDlcHeretek())
			{
				AppendStep(new StepUIDungeonAwakeShow());
			}

			yield return WaitUntilTimelineEmpty.Default;

			TaskSaveGame.Autosave();

			yield return Execute(new TaskExploRefreshIdle());
		}
	}
}
