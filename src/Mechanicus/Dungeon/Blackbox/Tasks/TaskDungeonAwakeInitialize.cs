using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Sets the gauge's starting value. Test modes take it from their test component, and normal
    /// play takes it from the saved deployment.
    /// </summary>
    public class TaskDungeonAwakeInitialize : Task
    {
        public TaskDungeonAwakeInitialize() : base()
        {

        }

        public override IEnumerator Execute()
        {
            if (!SearchDungeonConstraints.AwakeningGaugeActive())
            {
                yield break;
            }

            switch (DungeonManager.testMod)
            {
                case DungeonManager.TEST_MOD.ROOM:
                    AddAction(new ActionAwakeInit(BattleManager.room.GetComponent<RoomTest>().awakeLevel));
                    break;

                case DungeonManager.TEST_MOD.DUNGEON:
                    AddAction(new ActionAwakeInit(DungeonManager.go.GetComponent<DungeonTest>().template.awakeLevel));
                    break;

                // A deployment with a saved gauge replaces the current one. Otherwise the existing
                // gauge is kept and re-initialised with its own value.
                case DungeonManager.TEST_MOD.NONE:
                    var deployment = SaveManager.Get().dataArk.currentDeployment;
                    if (deployment != null && deployment.awakeGauge != null)
                    {
                        DungeonManager.dungeonAwakeGauge = deployment.awakeGauge;
                    }

                    AddAction(new ActionAwakeInit(DungeonManager.dungeonAwakeGauge.GetAwakeValue()));
                    break;
            }

            // Modifiers are refreshed before the slots UI refresh is queued, so the UI shows the
            // initialised state.
            yield return Execute(new TaskDungeonModifierRefresh());

            AppendStep(new StepUIDungeonAwakeSlotsRefresh());
        }
    }
}
