/*
 * Registers the custom colour context with no behaviours at all: no controller helper, no shoulder
 * jumps and no selectable save.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextArkCohortColorCustom : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkCohortColorCustom>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield break;
    }
  }
}
