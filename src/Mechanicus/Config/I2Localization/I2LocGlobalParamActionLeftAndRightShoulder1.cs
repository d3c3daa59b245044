/*
 * Shows the combined shoulder sprites SWITCH_L_R, XBOX_LB_RB and PS4_L1_L2, each a single sprite
 * name rather than two tags. The empty keyboard text leaves the value blank without a gamepad.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionLeftAndRightShoulder1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_L_R;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_LB_RB;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_L1_L2;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
