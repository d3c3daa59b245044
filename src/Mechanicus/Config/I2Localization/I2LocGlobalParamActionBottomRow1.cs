/*
 * Maps this action to SWITCH_B, XBOX_A and PS4_X. The keyboard hook returns an empty string, so
 * with no gamepad the base GetValue shows nothing for this action.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionBottomRow1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_B;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_A;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_X;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
