/*
 * Sets up battle deployment: a SKIN_2 helper labels the paired first shoulders as previous/next
 * unit and the first top-row action as Start Battle. The gamepad cursor is shown in its MOVE
 * state, as during free unit control.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleDeploy : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleDeploy>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction5(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
        .SetAction4(ScriptLocalization.UI.StartBattle, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1);

      yield return new GameContextBehaviourCameraShowGamepadCursor(Mechanicus.Dungeon.HUD.HUDGamepadCursor.STATE.MOVE);
    }
  }
}
