/*
 * Sets up the mission reward context with a bare SKIN_1 controller helper: no action slots are set
 * and no other behaviours are yielded.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextArkMissionReward : ZenveVik.GameSystems.Contexts.GameContext<GameContextArkMissionReward>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_1);
    }
  }
}
