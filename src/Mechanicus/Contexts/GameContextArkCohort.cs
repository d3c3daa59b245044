/*
 * Sets up the Ark cohort screen's input context. A SKIN_1 controller helper shows the
 * BtnColorScheme prompt in slot 5 on the first top-row action, then shoulder jumps follow: left
 * shoulder one to the Ark mission screen, right shoulder one to Ark tech.
 */
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;


namespace Mechanicus.Contexts
{

  public class GameContextArkCohort : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohort>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1)
        .SetAction5(ScriptLocalization.DlcHeretek.BtnColorScheme, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_1);

      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
