/*
 * Sets up the discipline equipment context with the same Confirm/Close SKIN_1 helper and the same
 * shoulder jumps (left to mission, right to tech) as the discipline context, but without a
 * selectable save.
 */
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;


namespace Mechanicus.Contexts
{

  public class GameContextArkCohortCustomizeDisciplineEquipment : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortCustomizeDisciplineEquipment>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction5(ScriptLocalization.DlcHeretek.ActionConfirm, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT)
        .SetAction6(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
        
      // Left shoulder one leads to the mission screen and right shoulder one to tech, as in every
      // cohort-side context here that yields jumps.
      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
