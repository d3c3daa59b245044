/*
 * Sets up the battle move confirmation context with a SKIN_2 helper, the skin every battle context
 * here uses. It shows Cancel on cancel in slot 2 and Confirm on submit in slot 1.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleConfirmMove : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleConfirmMove>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
    }
  }
}
