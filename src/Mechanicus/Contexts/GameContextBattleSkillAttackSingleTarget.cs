/*
 * Sets up single-target skill attacks: a SKIN_2 helper shows prev/next unit on the paired first
 * shoulders in slot 4, Cancel in slot 2 and Use Skill in slot 1. The gamepad cursor follows in its
 * ATTACK state.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleSkillAttackSingleTarget : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleSkillAttackSingleTarget>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
        .SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

      yield return new GameContextBehaviourCameraShowGamepadCursor(Mechanicus.Dungeon.HUD.HUDGamepadCursor.STATE.ATTACK);
    }
  }
}
