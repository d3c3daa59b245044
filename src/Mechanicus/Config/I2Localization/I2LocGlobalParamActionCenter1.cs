/*
 * Maps this action to the SWITCH_MINUS, XBOX_BACK and PS4_SHARE sprites. Its keyboard text is
 * empty, so the base GetValue returns an empty string when the gamepad type is NONE.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionCenter1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_MINUS;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_BACK;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_SHARE;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
