/*
 * Maps this action to SWITCH_A, XBOX_A and PS4_O. The keyboard text is empty, so with no gamepad
 * the base GetValue returns an empty string.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionSubmit : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_A;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_A;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_O;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
