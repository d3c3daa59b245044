/*
 * Click handler that starts the assigned battle event directly. It spawns the event at the origin
 * and sets up its node. Then, for each no-dialog action, it flags the trigger as a victory action
 * and launches a battle task on the blackbox.
 */
using Mechanicus.Dungeon.Input;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.UI {
	public class UIExploBattleDebug : MonoBehaviour {
		public DungeonEvent debugBattle;

		public void OnClick() {
			// With no event assigned in the inspector, the click does nothing.
			if ( debugBattle == null ) {
				return;
			}

			// Spawn event
			var eventGameObject = DungeonManager.map.SpawnEvent(debugBattle, Vector3.zero);
			INodeDungeonEvent nodeDungeonEvent = eventGameObject.GetComponent<INodeDungeonEvent>();
			nodeDungeonEvent.Setup(debugBattle, null, Vector2.zero);
			// Spawn battle
			foreach ( DungeonEventDialogAction action in debugBattle.noDialogActions ) {
				var battleTrigger = action.GetTaskTrigger();
				battleTrigger.SetINodeDungeonEvent(nodeDungeonEvent);
				battleTrigger.SetIsVictoryAction(true);

				// A new launch task is built per action, so an event with two no-dialog actions
				// starts two battle routines.
				var taskExploLaunchBattle = new TaskExploLaunchBattle(null, debugBattle.roomData, RoomTemplateData.TEMPLATE.TEMPLATE_1);
				BlackboxManager.StartBlackboxRoutine(taskExploLaunchBattle.Execute());
			}
		}
	}
}
