/*
 * Sets up the Ark mission screen: a SKIN_1 helper labels the left stick as navigate, two selection
 * behaviours follow, then shoulder jumps go left to tech and right to cohort.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.UI;

namespace Mechanicus.Contexts
{

  public class GameContextArkMission : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMission>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction4(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK);

      // Among these contexts, only the mission screen yields select-first-selectable, and it comes
      // before the selectable save.
      yield return new GameContextBehaviourSelectFirstSelectable();

      yield return new GameContextBehaviourSelectableSave();

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
