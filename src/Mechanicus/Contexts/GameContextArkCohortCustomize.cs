/*
 * Builds the cohort customisation context: a SKIN_1 helper with four prompts, the cohort-side
 * shoulder jumps, then a selectable save. Techpriest cycling is labelled on the second shoulder
 * pair (G_LEFT_SHOULDER_2 and G_RIGHT_SHOULDER_2), while the screen jumps are bound to the first
 * pair, so the two prompts name different buttons.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortCustomize : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortCustomize>
  {

    /// <summary>
    /// As an iterator method, each enumeration runs this body again from the start and builds fresh
    /// behaviour objects, one per yield, in the order written.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      // controller helper setup
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction3(ScriptLocalization.DlcHeretek.ActionGoToSkills, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_2)
        .SetAction4(ScriptLocalization.DlcHeretek.ActionGoToDisciplineMenu, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1)
        .SetAction5(ScriptLocalization.DlcHeretek.BtnPrevTechpriest, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_2)
        .SetAction6(ScriptLocalization.DlcHeretek.BtnNextTechpriest, I2LocalizationConfig.GLOBAL_ACTION.G_RIGHT_SHOULDER_2)
      ;
      // bumper navigation
      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);

      yield return new GameContextBehaviourSelectableSave();
    }
  }
}
