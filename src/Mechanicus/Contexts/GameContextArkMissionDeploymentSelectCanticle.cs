/*
 * Sets up the canticle selection step of deployment. A SKIN_1 helper shows Close on cancel in slot
 * 2 and navigate on the left stick in slot 6, then the mission-side shoulder jumps follow, with no
 * Deploy prompt and no selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkMissionDeploymentSelectCanticle : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMissionDeploymentSelectCanticle>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction2(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction6(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
