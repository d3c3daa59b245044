/*
 * Shows the left stick sprite of the active pad type through SWITCH_LEFT_STICK, XBOX_LEFT_STICK or
 * PS4_LEFT_STICK. There is no keyboard text, so keyboard players get an empty value.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionLeftStick : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_LEFT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_LEFT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_LEFT_STICK;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
