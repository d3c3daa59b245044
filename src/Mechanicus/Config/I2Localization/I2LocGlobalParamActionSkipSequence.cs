/*
 * Uses the same mapping as cancel and skip-introduction: B on Switch and Xbox, and PS4_O on PS4.
 * With no gamepad it shows the bracketed localized Keyboard_Escape text.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionSkipSequence : I2LocGlobalParamAction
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
