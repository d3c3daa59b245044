/*
 * Shows the pressed right stick through the matching RIGHT_STICK_BUTTON constant for Switch, Xbox
 * and PS4, as distinct from the plain stick sprite. With no gamepad its empty keyboard text makes
 * the value blank.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionRightStickButton : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_RIGHT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_RIGHT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_RIGHT_STICK_BUTTON;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
