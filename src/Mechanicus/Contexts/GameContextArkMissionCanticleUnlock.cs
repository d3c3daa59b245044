/*
 * Sets up the canticle unlock context with a single SKIN_1 controller helper showing Confirm on
 * submit in slot 1. It yields no shoulder jump or selection behaviours.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextArkMissionCanticleUnlock : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMissionCanticleUnlock>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
    }
  }
}
