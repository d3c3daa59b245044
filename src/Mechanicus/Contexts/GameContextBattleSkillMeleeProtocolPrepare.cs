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
// G A M E   C O N T E X T   B a t t l e S k i l l M e l e e P r o t o c o l P r e p a r e 
//------------------------------------------------------------------------------
public class GameContextBattleSkillMeleeProtocolPrepare
		 : GameContext<GameContextBattleSkillMeleeProtocolPrepare>
{
	//------------------------------------------------------------------------------
	public GameContextBattleSkillMeleeProtocolPrepare()

	{
	}
	//------------------------------------------------------------------------------
	protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
	{
		// Same three prompts as the other skill contexts. With zero frames to wait, the helper
		// opens in Enable itself and does not go through the time manager.
		yield return new GameContextBehaviourControllerHelperOpen(0)
			.SetSkin(ControllerHelper.SKIN.SKIN_2)
			.SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
			.SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
			.SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

		// Uses the ATTACK cursor state. Disable is sent the same state, so the hide call always
		// matches what was shown.
		yield return new GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE.ATTACK);

	} // yield GameContextBehaviour[]


	//------------------------------------------------------------------------------
	#region Statics

	//------------------------------------------------------------------------------

	#endregion // Statics
} // class GameContextBattleSkillMeleeProtocolPrepare 
} // namespace Mechanicus.Contexts 
