/*
 * Shows the cancel binding: B on Switch and Xbox, and PS4_O on PS4. With no gamepad it shows the
 * localized Keyboard_Escape text from ScriptLocalization.DlcHeretek, which the base class puts in
 * square brackets.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionCancel : I2LocGlobalParamAction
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
