/*
 * Maps this action to SWITCH_Y, XBOX_X and PS4_SQUARE. Because the keyboard hook is empty, the
 * value is blank whenever the gamepad type is NONE.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionTopRow1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_Y;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_X;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_SQUARE;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
