using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.TimeManager;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Input;
using Mechanicus.Config;

#pragma warning disable 0414

namespace Mechanicus.Contexts {


//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B a t t l e S k i l l A t t a c k S i n g l e T a r g e t C h a i n C o n e A r e a 
//------------------------------------------------------------------------------
public class GameContextBattleSkillAttackSingleTargetChainConeArea
		 : GameContext<GameContextBattleSkillAttackSingleTargetChainConeArea>
{
	//------------------------------------------------------------------------------
	public GameContextBattleSkillAttackSingleTargetChainConeArea()

	{
	}
	//------------------------------------------------------------------------------
	protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
	{
		// Built with a zero frame delay, so the prompts open in the same call that enables the
		// context. Action4 is the shoulder-button pair for cycling units, Action2 cancels and
		// Action1 fires the skill. The prompts are listed by button, not by call order, so
		// reordering these setters does not move them on screen.
		yield return new GameContextBehaviourControllerHelperOpen(0)
			.SetSkin(ControllerHelper.SKIN.SKIN_2)
			.SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
			.SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
			.SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

		// The cursor uses the ATTACK state because this skill aims at a target. Cursor and prompts
		// are paired, so the context disabling takes both down together.
		yield return new GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE.ATTACK);

	} // yield GameContextBehaviour[]


	//------------------------------------------------------------------------------
	#region Statics

	//------------------------------------------------------------------------------

	#endregion // Statics
} // class GameContextBattleSkillAttackSingleTargetChainConeArea 
} // namespace Mechanicus.Contexts 
