/*
 * Turns an input action into the text that shows its binding on the controller in use. GetValue
 * asks ControllerManager for the current gamepad type and calls one of four abstract hooks.
 * Switch, Xbox and PS4 results become a sprite tag built from one of the constants below, while
 * keyboard text is shown in square brackets. Subclasses only choose which constant or keyboard
 * text each hook returns, so adding an action means writing one small subclass and leaves this
 * class unchanged.
 */
using Mechanicus.Dungeon.Data.Libraries;
using static Mechanicus.Dungeon.Data.Libraries.ControllerManager;

namespace Mechanicus.Config.I2Localization
{
	public abstract class I2LocGlobalParamAction : I2LocGlobalParam
	{
		//---------------------------------------------------------------------
		protected const string SWITCH_B = "SWITCH_B";
		/// <summary>
		/// Each constant's text is identical to its name and is written verbatim as the sprite name
		/// by GetValue; the Switch set starts here.
		/// </summary>
		protected const string SWITCH_A = "SWITCH_A";
		protected const string SWITCH_Y = "SWITCH_Y";
		protected const string SWITCH_X = "SWITCH_X";
		protected const string SWITCH_LEFT_STICK = "SWITCH_LEFT_STICK";
		protected const string SWITCH_LEFT_STICK_BUTTON = "SWITCH_LEFT_STICK_BUTTON";
		protected const string SWITCH_RIGHT_STICK = "SWITCH_RIGHT_STICK";
		protected const string SWITCH_RIGHT_STICK_BUTTON = "SWITCH_RIGHT_STICK_BUTTON";
		protected const string SWITCH_L = "SWITCH_L";
		protected const string SWITCH_ZL = "SWITCH_ZL";
		protected const string SWITCH_R = "SWITCH_R";
		protected const string SWITCH_ZR = "SWITCH_ZR";
		protected const string SWITCH_L_R = "SWITCH_L_R";
		protected const string SWITCH_MINUS = "SWITCH_MINUS";
		protected const string SWITCH_PLUS = "SWITCH_PLUS";
		protected const string SWITCH_HOME = "SWITCH_HOME";
		protected const string SWITCH_DPAD_UP = "SWITCH_DPAD_UP";
		protected const string SWITCH_DPAD_DOWN = "SWITCH_DPAD_DOWN";
		protected const string SWITCH_DPAD_LEFT = "SWITCH_DPAD_LEFT";
		protected const string SWITCH_DPAD_RIGHT = "SWITCH_DPAD_RIGHT";

		//---------------------------------------------------------------------
		protected const string XBOX_A = "XBOX_A";
		/// <summary>
		/// Xbox sprite names, also used when the gamepad type is UNKNOWN.
		/// </summary>
		protected const string XBOX_B = "XBOX_B";
		protected const string XBOX_X = "XBOX_X";
		protected const string XBOX_Y = "XBOX_Y";
		protected const string XBOX_LEFT_STICK = "XBOX_LEFT_STICK";
		protected const string XBOX_LEFT_STICK_BUTTON = "XBOX_LEFT_STICK_BUTTON";
		protected const string XBOX_RIGHT_STICK = "XBOX_RIGHT_STICK";
		protected const string XBOX_RIGHT_STICK_BUTTON = "XBOX_RIGHT_STICK_BUTTON";
		protected const string XBOX_LB = "XBOX_LB";
		protected const string XBOX_LT = "XBOX_LT";
		protected const string XBOX_RB = "XBOX_RB";
		protected const string XBOX_RT = "XBOX_RT";
		protected const string XBOX_LB_RB = "XBOX_LB_RB";
		protected const string XBOX_BACK = "XBOX_BACK";
		protected const string XBOX_START = "XBOX_START";
		protected const string XBOX_HOME = "XBOX_HOME";
		protected const string XBOX_DPAD_UP = "XBOX_DPAD_UP";
		protected const string XBOX_DPAD_DOWN = "XBOX_DPAD_DOWN";
		protected const string XBOX_DPAD_LEFT = "XBOX_DPAD_LEFT";
		protected const string XBOX_DPAD_RIGHT = "XBOX_DPAD_RIGHT";

		//---------------------------------------------------------------------
		protected const string PS4_X = "PS4_X";
		/// <summary>
		/// PS4 sprite names, placed into the same sprite tag as the other pads.
		/// </summary>
		protected const string PS4_O = "PS4_O";
		protected const string PS4_SQUARE = "PS4_SQUARE";
		protected const string PS4_TRIANGLE = "PS4_TRIANGLE";
		protected const string PS4_LEFT_STICK = "PS4_LEFT_STICK";
		protected const string PS4_LEFT_STICK_BUTTON = "PS4_LEFT_STICK_BUTTON";
		protected const string PS4_RIGHT_STICK = "PS4_RIGHT_STICK";
		protected const string PS4_RIGHT_STICK_BUTTON = "PS4_RIGHT_STICK_BUTTON";
		protected const string PS4_L1 = "PS4_L1";
		protected const string PS4_L2 = "PS4_L2";
		protected const string PS4_R1 = "PS4_R1";
		protected const string PS4_R2 = "PS4_R2";
		protected const string PS4_L1_L2 = "PS4_L1_L2";
		protected const string PS4_SHARE = "PS4_SHARE";
		protected const string PS4_OPTION = "PS4_OPTION";
		protected const string PS4_PS = "PS4_PS";
		protected const string PS4_DPAD_UP = "PS4_DPAD_UP";
		protected const string PS4_DPAD_DOWN = "PS4_DPAD_DOWN";
		protected const string PS4_DPAD_LEFT = "PS4_DPAD_LEFT";
		protected const string PS4_DPAD_RIGHT = "PS4_DPAD_RIGHT";

		//---------------------------------------------------------------------
		protected abstract string GetSwitchValue();

		//---------------------------------------------------------------------
		protected abstract string GetXboxValue();

		//---------------------------------------------------------------------
		protected abstract string GetPs4Value();

		//---------------------------------------------------------------------
		protected abstract string GetKeyboardValue();


		/// <summary>
		/// Builds the text on every call, so a change of controller shows up the next time the
		/// value is read; no result is cached.
		/// </summary>
		public override string GetValue()
		{
			var gamepadType = ControllerManager.GetGamepadType();
			switch (gamepadType)
			{
				// With no gamepad, keyboard text is wrapped in brackets, so a localized text T
				// becomes [T]; an empty or null keyboard value yields an empty string rather than
				// empty brackets.
				case GAMEPAD_TYPE.NONE:
					var keyboardValue = GetKeyboardValue();
					if (!string.IsNullOrEmpty(keyboardValue))
						return "[" + keyboardValue + "]";
					return string.Empty;
				// A gamepad yields a sprite tag whose name is the hook's constant, for example a
				// sprite named XBOX_B for an action whose Xbox hook returns it.
				case GAMEPAD_TYPE.XBOX:
					return "<sprite name=\"" + GetXboxValue() + "\">";
				case GAMEPAD_TYPE.PS4:
					return "<sprite name=\"" + GetPs4Value() + "\">";
				case GAMEPAD_TYPE.SWITCH:
					return "<sprite name=\"" + GetSwitchValue() + "\">";
				// An unrecognized gamepad reuses the Xbox sprites instead of falling back to
				// keyboard text.
				case GAMEPAD_TYPE.UNKNOWN:
					return "<sprite name=\"" + GetXboxValue() + "\">";
				// Any other enum value is treated like NONE and shows either the bracketed
				// keyboard text or nothing.
				default:
					keyboardValue = GetKeyboardValue();
					if (!string.IsNullOrEmpty(keyboardValue))
						return "[" + keyboardValue + "]";
					return string.Empty;
			}
		}
	}
}
