/*
 * Sets up the noosphere hold context with a SKIN_2 helper showing only the hold-noosphere prompt.
 * It sits in slot 5 here rather than slot 6 as in the control context, and no cursor behaviour is
 * yielded.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleControlMeNoosphere : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleControlMeNoosphere>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction5(ScriptLocalization.DlcHeretek.ActionHoldNoosphere, I2LocalizationConfig.GLOBAL_ACTION.NONE);
    }
  }
}
