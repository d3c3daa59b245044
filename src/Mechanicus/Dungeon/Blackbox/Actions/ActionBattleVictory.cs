using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The battle is won: its outcome, read once the squad is back in exploration, is VICTORY.
    /// </summary>
    public class ActionBattleVictory : Action
    {
        public override void ManageGameEffects()
        {
            if (BattleManager.battleData == null)
            {
                return;
            }

            BattleManager.battleData.state = BattleManager.STATE.VICTORY;
        }

        public override void ManageSteps()
        {
        }
    }
}
