/*
 * Maps this action to the first left shoulder button: SWITCH_L, XBOX_LB and PS4_L1. The keyboard
 * hook is empty, so the value is blank without a gamepad.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionLeftShoulder1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_L;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_LB;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_L1;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
