/*
 * Maps this action to the second left shoulder input: SWITCH_ZL, XBOX_LT and PS4_L2. An empty
 * keyboard hook means GetValue returns an empty string with no gamepad.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionLeftShoulder2 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_ZL;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_LT;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_L2;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
