using System.Collections;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Makes the room the battle room: the battle data points at it and its layout, the squad
	/// remembers having met it, and its objectives are shown.
	/// </summary>
	public class TaskBattleSetRoom : TaskItem<Room>, ITaskInstant
	{
		public TaskBattleSetRoom(Room room) : base(room)
		{
		}

		public override IEnumerator Execute()
		{
			Apply(new GameEffectSetRoom(item));

			if (item == null)
			{
				yield break;
			}

			if (BattleManager.battleData == null)
			{
				BattleManager.battleData = new BattleData();
			}

			if (BattleManager.battleData.roomData == null)
			{
				BattleManager.battleData.roomData = item.roomData;
			}

			if (item.template != null)
			{
				BattleManager.battleData.template = item.template.GetTemplate();
			}

			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus != null && item.roomData != null)
			{
				mechanicus.data.AddRoomEncounter(item.roomData);
			}

			if (item.template != null && item.template.data != null && item.template.data.objectives != null)
			{
				AppendStep(new StepUIObjectivesShowBattle(item.template.data.objectives));
			}
		}
	}
}
