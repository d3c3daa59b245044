/*
 * Declares a game context for the cleanse skill whose setup yields two behaviours: a
 * controller-helper prompt with three labelled actions and a camera gamepad cursor shown in the
 * MOVE state.
 */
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
// G A M E   C O N T E X T   B a t t l e S k i l l C l e a n s e 
//------------------------------------------------------------------------------
public class GameContextBattleSkillCleanse
		 : GameContext<GameContextBattleSkillCleanse>
{
	//------------------------------------------------------------------------------
	public GameContextBattleSkillCleanse()

	{
	}
	//------------------------------------------------------------------------------
	protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
	{
		// No delay is passed, so the helper opens inside Enable. Actions are stored in chain order
		// (4, 2, 1) but applied to slots by their id, so the chain order does not change which
		// button gets which label.
		yield return new GameContextBehaviourControllerHelperOpen(0)
			.SetSkin(ControllerHelper.SKIN.SKIN_2)
			.SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
			.SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
			.SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

		// Uses the MOVE cursor state where the attack-style contexts in this document pass ATTACK.
		// The behaviour hands this state to the camera task both when it shows the cursor and when
		// it hides it.
		yield return new GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE.MOVE);

	} // yield GameContextBehaviour[]


	//------------------------------------------------------------------------------
	#region Statics

	//------------------------------------------------------------------------------

	#endregion // Statics
} // class GameContextBattleSkillCleanse 
} // namespace Mechanicus.Contexts 
