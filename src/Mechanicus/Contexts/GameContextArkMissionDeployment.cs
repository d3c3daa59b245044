/*
 * Sets up the mission deployment context. A SKIN_1 helper shows Deploy on the first top-row
 * action, Close on cancel and navigate on the left stick, followed by the mission-side shoulder
 * jumps and a final selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkMissionDeployment : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMissionDeployment>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      // controller helper setup
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionDeploy, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1)
        .SetAction2(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction6(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
      ;
      // bumper navigation
      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      // Together with the left-shoulder tech jump, this repeats the mission screen's mapping, so
      // the bumpers map here as they do on the mission screen.
      yield return new GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);

      // make sure previously (saved) selected element is selected
      yield return new GameContextBehaviourSelectableSave();
    }
  }
}
