/*
 * Sets up the discipline unlock context with the same Confirm/Close SKIN_1 helper and cohort-side
 * shoulder jumps as the discipline context, and with no selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortCustomizeDisciplineUnlock : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortCustomizeDisciplineUnlock>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction5(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT)
        .SetAction6(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        
      // Pressing right shoulder one from here lands on the tech screen, whose own right shoulder
      // then moves on to the mission screen.
      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
