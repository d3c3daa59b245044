/*
 * Maps this action to SWITCH_HOME, XBOX_HOME and PS4_PS. The keyboard text is empty, so the base
 * GetValue gives an empty string whenever no gamepad is reported.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionHome : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_HOME;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_HOME;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_PS;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
