using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.YieldInstruction;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Sets up the battle room, for a new battle as for a loaded one: the battle camera takes
	/// over, the objects of the room are prepared and initialized, its path-finding grids are
	/// built, and the units and interactives placed in the layout get their battle state. The
	/// squad's units are not touched: they keep the state they had in the exploration (or the
	/// saved one a load injects afterwards).
	/// </summary>
	public class TaskBattleInitialize : Task, ITaskInstant
	{
		public TaskBattleInitialize()
		{
		}

		public override IEnumerator Execute()
		{
			Room room = BattleManager.room;
			if (room == null)
			{
				yield break;
			}

			if (BattleManager.engine3D != null && BattleManager.engine3D.containerCamera != null)
			{
				BlackboxManager.SetCamera(BattleManager.engine3D.containerCamera);
				// A new camera task starts inactive: the player moves the battle camera as soon
				// as the room is shown.
				BlackboxManager.ActiveCamera();
				AppendStep(new StepCameraBounds(BattleManager.engine3D.containerCamera));
			}

			yield return Execute(new TaskObjectInitialize(room.gameObject));

			// One frame lets the objects of the layout register themselves before they are read.
			yield return new CustomWaitForNextFrame();

			if (BattleManager.GridManager != null)
			{
				yield return Execute(new TaskGridManagerScan(BattleManager.GridManager));
				BattleManager.GridManager.InitGrids();
			}

			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			foreach (INodeDestroyable nodeDestroyable in Search.INodeDestroyables.GetAll())
			{
				// The squad's units were initialized when they joined the expedition.
				if (mechanicus != null && nodeDestroyable.GetNodePlayer() == mechanicus)
				{
					continue;
				}

				yield return Execute(new TaskINodeDestroyableInit(nodeDestroyable));
			}

			foreach (INodeInteractive nodeInteractive in Search.INodeInteractives.GetAll())
			{
				yield return Execute(new TaskINodeInteractiveInitialize(nodeInteractive));
			}

			AppendStep(new StepUITurnEntitiesRefresh());
		}
	}
}
