/*
 * Shares the cancel bindings: B on Switch and Xbox, and PS4_O on PS4. Keyboard players see the
 * localized Keyboard_Escape text, which the base class wraps in square brackets.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionSkipIntroduction : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_B;
		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_B;
		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_O;
		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => I2.Loc.ScriptLocalization.DlcHeretek.Keyboard_Escape;
	}
}
