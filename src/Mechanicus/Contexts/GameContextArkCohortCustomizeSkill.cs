/*
 * Sets up the skill customisation context with only the two cohort-side shoulder jumps, left to
 * mission and right to tech. Unlike the discipline contexts, it yields no controller helper and no
 * selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortCustomizeSkill : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortCustomizeSkill>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);

      yield return new GameContextBehaviourGoToArkTech(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
    }
  }
}
