/*
 * Maps this action to the second right shoulder input: SWITCH_ZR, XBOX_RT and PS4_R2. The keyboard
 * hook is empty, so the value is blank when no gamepad is present.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionRightShoulder2 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_ZR;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_RT;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_R2;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
