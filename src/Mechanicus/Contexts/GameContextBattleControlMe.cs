/*
 * Sets up free control of the active unit in battle: a SKIN_2 helper shows two hold prompts and a
 * move prompt on submit, then the gamepad cursor is shown in its MOVE state.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleControlMe : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleControlMe>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      // The two hold prompts carry GLOBAL_ACTION.NONE, and only the move prompt is tied to a
      // global action.
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction6(ScriptLocalization.DlcHeretek.ActionHoldNoosphere, I2LocalizationConfig.GLOBAL_ACTION.NONE)
        .SetAction2(ScriptLocalization.DlcHeretek.ActionHoldSkillBar, I2LocalizationConfig.GLOBAL_ACTION.NONE)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionMove, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

      yield return new GameContextBehaviourCameraShowGamepadCursor(Mechanicus.Dungeon.HUD.HUDGamepadCursor.STATE.MOVE);
    }
  }
}
