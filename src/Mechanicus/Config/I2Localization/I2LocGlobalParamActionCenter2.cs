/*
 * Points this action at the SWITCH_PLUS, XBOX_START and PS4_OPTION sprites. There is no keyboard
 * text, so with no gamepad the value rendered into localized strings is empty.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamActionCenter2 : I2LocGlobalParamAction
	{
		//-------------------------------------------------------------------------
		protected override string GetSwitchValue() => SWITCH_PLUS;

		//-------------------------------------------------------------------------
		protected override string GetXboxValue() => XBOX_START;

		//-------------------------------------------------------------------------
		protected override string GetPs4Value() => PS4_OPTION;

		//-------------------------------------------------------------------------
		protected override string GetKeyboardValue() => string.Empty;
	}
}
