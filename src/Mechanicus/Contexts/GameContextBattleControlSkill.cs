/*
 * Sets up skill targeting control with a SKIN_2 helper offering Cancel and Use Skill, then the
 * gamepad cursor in its ATTACK state. The skill-use context shows the same prompts but yields no
 * cursor behaviour.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleControlSkill : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleControlSkill>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

      yield return new GameContextBehaviourCameraShowGamepadCursor(Mechanicus.Dungeon.HUD.HUDGamepadCursor.STATE.ATTACK);
    }
  }
}
