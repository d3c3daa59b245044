/*
 * Maps this action to SWITCH_A, XBOX_B and PS4_O, which swaps the Switch and Xbox letters used by
 * BottomRow1. Without a gamepad the empty keyboard text makes the shown value empty.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionBottomRow2 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_A;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_B;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_O;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
