/*
 * Sets up mission selection with a SKIN_1 helper: the mission-preview go prompt sits on the first
 * top-row action in slot 1, and Close on cancel sits in slot 3.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkMissionSelect : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMissionSelect>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      // controller helper setup
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction1(ScriptLocalization.HUB.Mission_Preview_Go, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1)
        .SetAction3(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
      // bumper navigation
      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);
      // Right shoulder one goes to the cohort screen and left to tech, the same pair the mission
      // screen yields, and no selectable save follows.
      yield return new GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
