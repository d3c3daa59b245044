/*
 * Shows the pressed left stick through the matching LEFT_STICK_BUTTON constant for Switch, Xbox
 * and PS4. It is kept separate from the plain stick sprite, and with no gamepad its empty keyboard
 * text yields nothing.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionLeftStickButton : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_LEFT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_LEFT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_LEFT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
