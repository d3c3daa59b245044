/*
 * Sets up the Ark pause menu context with a SKIN_1 helper showing Confirm on submit and navigate
 * on the left stick. It yields no shoulder jump behaviours.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextArkPauseMenu : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkPauseMenu>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT)
        .SetAction2(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK);
    }
  }
}
