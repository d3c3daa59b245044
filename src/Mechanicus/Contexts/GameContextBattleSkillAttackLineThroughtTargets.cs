/*
 * Sets up line-through-targets skill attacks with a SKIN_2 helper offering Cancel and Use Skill,
 * and with the gamepad cursor in its ATTACK state.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{
  public class GameContextBattleSkillAttackLineThroughtTargets : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleSkillAttackLineThroughtTargets>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      // Slot 4 gets string.Empty and NONE here, where the single-target and cone contexts put the
      // prev/next-unit prompt on the paired first shoulders.
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction4(string.Empty, I2LocalizationConfig.GLOBAL_ACTION.NONE)
        .SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

      yield return new GameContextBehaviourCameraShowGamepadCursor(Mechanicus.Dungeon.HUD.HUDGamepadCursor.STATE.ATTACK);
    }
  }
}
