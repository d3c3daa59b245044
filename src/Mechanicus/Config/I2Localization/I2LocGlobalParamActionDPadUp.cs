/*
 * Selects the up direction of the directional pad for Switch, Xbox and PS4 through their DPAD_UP
 * constants. The keyboard hook is empty, so keyboard players see no text in its place.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionDPadUp : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_DPAD_UP;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_DPAD_UP;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_DPAD_UP;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
