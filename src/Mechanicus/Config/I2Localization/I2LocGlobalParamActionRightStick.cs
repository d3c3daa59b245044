/*
 * Shows the right stick sprite of the active pad type through SWITCH_RIGHT_STICK, XBOX_RIGHT_STICK
 * or PS4_RIGHT_STICK. The empty keyboard text gives an empty value without a gamepad.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionRightStick : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_RIGHT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_RIGHT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_RIGHT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
