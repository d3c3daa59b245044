/*
 * Sets up the cohort colour context. A SKIN_1 helper shows Close on cancel, the shoulder jumps
 * match the cohort screen (left to mission, right to tech), and a selectable-save behaviour is
 * yielded last.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortColor : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortColor>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction6(ScriptLocalization.UI.BtnClose, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);

      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);

      // This save step comes after the navigation behaviours, and the plain cohort context has no
      // such step.
      yield return new GameContextBehaviourSelectableSave();
    }
  }
}
