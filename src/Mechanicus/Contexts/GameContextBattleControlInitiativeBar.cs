/*
 * Sets up the initiative bar context: a SKIN_2 helper labels the left stick as navigate in slot 8,
 * and gamepad camera movement is disabled, the same pairing the skill bar context yields.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleControlInitiativeBar : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleControlInitiativeBar>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction8(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK);

      yield return new GameContextBehaviourCameraDisableMoveGamepad();
    }
  }
}
