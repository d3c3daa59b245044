using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The battle comes on screen: its camera is on and the objectives of the battle room are
    /// listed.
    /// </summary>
    public class ActionBattleShow : Action
    {
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (BattleManager.engine3D != null && BattleManager.engine3D.containerCamera != null)
            {
                AppendStep(new StepGameObjectShow(BattleManager.engine3D.containerCamera.gameObject));
            }

            Room room = BattleManager.room;
            if (room != null && room.template != null && room.template.data != null && room.template.data.objectives != null)
            {
                AppendStep(new StepUIObjectivesShowBattle(room.template.data.objectives));
            }
        }
    }
}
