/*
 * Sets up the skill bar context with a SKIN_2 helper that labels the left stick as navigate and
 * shows the hold-skill-bar prompt in slot 6. It then disables gamepad camera movement, as the
 * initiative bar does.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleSkillBar : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleSkillBar>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction8(ScriptLocalization.DlcHeretek.ActionNavigate, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_STICK)
        .SetAction6(ScriptLocalization.DlcHeretek.ActionHoldSkillBar, I2LocalizationConfig.GLOBAL_ACTION.NONE);

      yield return new GameContextBehaviourCameraDisableMoveGamepad();
    }
  }
}
