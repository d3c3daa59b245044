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
// G A M E   C O N T E X T   B a t t l e S k i l l E n g i n s e e r H e a l 
//------------------------------------------------------------------------------
public class GameContextBattleSkillEnginseerHeal
		 : GameContext<GameContextBattleSkillEnginseerHeal>
{
	//------------------------------------------------------------------------------
	public GameContextBattleSkillEnginseerHeal()

	{
	}
	//------------------------------------------------------------------------------
	protected override IEnumerable<GameContextBehaviour> SetupBehaviours()
	{
		// Same prompt layout as the other skill contexts: Action4 cycles units, Action2 cancels
		// and Action1 uses the skill. It opens on the same frame the context is enabled.
		yield return new GameContextBehaviourControllerHelperOpen(0)
			.SetSkin(ControllerHelper.SKIN.SKIN_2)
			.SetAction4(ScriptLocalization.DlcHeretek.ActionPrevNextUnit, I2LocalizationConfig.GLOBAL_ACTION.G_LEFT_SHOULDER_1_AND_RIGHT_SHOULDER_1)
			.SetAction2(ScriptLocalization.UI.BtnCancel, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL)
			.SetAction1(ScriptLocalization.DlcHeretek.ActionUseSkill, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);

		// MOVE cursor state, as in the cleanse context. If this is switched to ATTACK, the cursor
		// look of this skill changes but no input binding does.
		yield return new GameContextBehaviourCameraShowGamepadCursor(HUDGamepadCursor.STATE.MOVE);

	} // yield GameContextBehaviour[]


	//------------------------------------------------------------------------------
	#region Statics

	//------------------------------------------------------------------------------

	#endregion // Statics
} // class GameContextBattleSkillEnginseerHeal 
} // namespace Mechanicus.Contexts 
