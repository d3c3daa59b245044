/*
 * Maps this action to SWITCH_X, XBOX_Y and PS4_TRIANGLE. It has no keyboard text, so keyboard
 * players get an empty value from GetValue.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionTopRow2 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_X;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_Y;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_TRIANGLE;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
