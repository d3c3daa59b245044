/*
 * Uses the same bindings as the cancel action: B on Switch and Xbox, and PS4_O on PS4. When the
 * gamepad type is NONE it shows the localized Keyboard_Escape text in brackets.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionHoldSkipIntroduction : I2LocGlobalParamAction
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
