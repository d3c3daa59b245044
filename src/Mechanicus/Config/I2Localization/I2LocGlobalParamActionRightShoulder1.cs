/*
 * Maps this action to the first right shoulder button: SWITCH_R, XBOX_RB and PS4_R1. Its keyboard
 * text is empty, so with no gamepad GetValue returns an empty string.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionRightShoulder1 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_R;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_RB;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_R1;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
