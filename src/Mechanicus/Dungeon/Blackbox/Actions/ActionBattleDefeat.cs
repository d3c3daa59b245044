using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The battle is lost: its outcome, read once the squad is back in exploration, is DEFEAT.
    /// </summary>
    public class ActionBattleDefeat : Action
    {
        public override void ManageGameEffects()
        {
            if (BattleManager.battleData == null)
            {
                return;
            }

            BattleManager.battleData.state = BattleManager.STATE.DEFEAT;
        }

        public override void ManageSteps()
        {
        }
    }
}
