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
// G A M E   C O N T E X T   B a t t l e S k i l l S e r v o s k u l l 
//------------------------------------------------------------------------------
public class GameContextBattleSkillServoskull
		 : GameContext<GameContextBattleSkillServoskull>
{
	//------------------------------------------------------------------------------
	public GameContextBattleSkillServoskull()

	{
	}
	//------------------------------------------------------------------------------
	protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
	{
		// Same prompt layout as the other skill contexts, opened without delay. Each setter
		// appends to the behaviour's own action list, so this object carries exactly these three
		// prompts.
		yield return new GameContextBehaviourControllerHelperOpen(0)
			.SetSkin(ControllerHelper.SKIN.SKIN_2)
			.SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
			.SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
			.SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

		// Uses the ATTACK cursor state, shown only when a camera task exists at enable time.
		yield return new GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE.ATTACK);

	} // yield GameContextBehaviour[]


	//------------------------------------------------------------------------------
	#region Statics

	//------------------------------------------------------------------------------

	#endregion // Statics
} // class GameContextBattleSkillServoskull 
} // namespace Mechanicus.Contexts 
