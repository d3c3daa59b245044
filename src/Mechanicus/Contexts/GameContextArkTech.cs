/*
 * Sets up the Ark tech screen with a bare SKIN_1 helper and shoulder jumps left to cohort and
 * right to mission. This closes the cycle: right shoulder one goes cohort to tech, tech to
 * mission, then mission back to cohort, and left shoulder one runs the reverse.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkTech : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkTech>
  {


    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1);

      yield return new GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
