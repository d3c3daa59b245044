/*
 * Sets up the skill-use context with one behaviour, a SKIN_2 helper whose slot 2 shows Cancel on
 * cancel and slot 1 Use Skill on submit. No cursor or camera behaviour is yielded.
 */
using Mechanicus.Dungeon;
using I2.Loc;
using Mechanicus.Config.I2Localization;

namespace Mechanicus.Contexts
{

  public class GameContextBattleControlSkillUse : ZenveVik.GameSystems.Contexts.GameContext<GameContextBattleControlSkillUse>
  {

    protected override System.Collections.Generic.IEnumerable<ZenveVik.GameSystems.Contexts.GameContextBehaviour> SetupBehaviours()
    {
      yield return new GameContextBehaviourControllerHelperOpen().SetSkin(Mechanicus.UI.ControllerHelper.SKIN.SKIN_2)
        .SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
        .SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
    }
  }
}
