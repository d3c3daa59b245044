/*
 * Sets up the discipline step of cohort customisation. A SKIN_1 helper shows Confirm on submit in
 * slot 5 and Close on cancel in slot 6, followed by the cohort-side shoulder jumps and a trailing
 * selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortCustomizeDiscipline : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortCustomizeDiscipline>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction5(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT)
        .SetAction6(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        
      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);

      // The equipment and unlock sub-contexts yield the same helper and jumps but stop before this
      // save step.
      yield return new GameContextBehaviourSelectableSave();
    }
  }
}
