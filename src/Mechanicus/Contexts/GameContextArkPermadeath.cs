/*
 * Sets up the permadeath context with one behaviour: a SKIN_1 controller helper whose slot 1 shows
 * Validate on submit, with no navigation or selection behaviours.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextArkPermadeath : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkPermadeath>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction1(ScriptLocalization.UI.BtnValidate, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
    }
  }
}
