/*
 * Holds RAW, the list of raw input signals: stick axes, buttons, d-pad, mouse, camera and key
 * inputs, frame-phase markers and numbered game actions. Many buttons come as a press and a
 * matching _UP member, and mouse buttons as down, held and up. Members are numbered implicitly
 * from 0 in declaration order, so inserting or removing one shifts the value of every later
 * member, which changes any value already stored or serialized.
 */
namespace ZenveVik.Inputs
{
    public static class InputEnum
    {
		#region Raw

		public enum RAW
        {
			LEFT_STICK_POSITION_HORIZONTAL,
			LEFT_STICK_POSITION_VERTICAL,
			RIGHT_STICK_POSITION_HORIZONTAL,
			RIGHT_STICK_POSITION_VERTICAL,
			SUBMIT,
			SUBMIT_UP,
			CANCEL,
			CANCEL_UP,
			LEFT_STICK_BUTTON,
			RIGHT_STICK_BUTTON,
			ACTION_BOTTOM_ROW_1,
			ACTION_BOTTOM_ROW_1_UP,
			ACTION_BOTTOM_ROW_2,
			ACTION_BOTTOM_ROW_2_UP,
			ACTION_TOP_ROW_1,
			ACTION_TOP_ROW_1_UP,
			ACTION_TOP_ROW_2,
			ACTION_TOP_ROW_2_UP,
			LEFT_SHOULDER_1,
			LEFT_SHOULDER_1_UP,
			LEFT_SHOULDER_2,
			LEFT_SHOULDER_2_UP,
			RIGHT_SHOULDER_1,
			RIGHT_SHOULDER_1_UP,
			RIGHT_SHOULDER_2,
			RIGHT_SHOULDER_2_UP,
			CENTER_1,
			CENTER_2,
			DPAD_UP,
			DPAD_DOWN,
			DPAD_LEFT,
			DPAD_RIGHT,
			/// <summary>
			/// Mouse buttons use a three-member pattern: DOWN, held (no suffix) and UP.
			/// </summary>
			MOUSE_POSITION_X,
			MOUSE_POSITION_Y,
			LEFT_CLICK_DOWN,
			LEFT_CLICK,
			LEFT_CLICK_UP,
			RIGHT_CLICK_DOWN,
			RIGHT_CLICK,
			RIGHT_CLICK_UP,
			MIDDLE_CLICK_DOWN,
			MIDDLE_CLICK,
			MIDDLE_CLICK_UP,
			CAMERA_PAN_UP,
			CAMERA_PAN_DOWN,
			CAMERA_PAN_RIGHT,
			CAMERA_PAN_LEFT,
			SCROLL,
			CAMERA_ROTATE_POSITIVE,
			CAMERA_ROTATE_NEGATIVE,
			NOOSPHERE_DOWN,
			NOOSPHERE_UP,
			KEY_ESCAPE_DOWN,
			KEY_ESCAPE_UP,
			KEY_SHIFT_DOWN,
			KEY_SHIFT,
			KEY_SHIFT_UP,
			KEY_TAB_DOWN,
			DELAY_END_TURN,
			KEY_KEYPAD_MINUS,
			KEY_KEYPAD_PLUS,
			/// <summary>
			/// These three members name points in a frame rather than physical inputs.
			/// </summary>
			BEFORE_UPDATE,
			UPDATE,
			AFTER_UPDATE,
			ACTION_SKILL_2,
			ACTION_MELEE,
			ACTION_RANGE_1,
			ACTION_RANGE_2,
			ACTION_SERVOSKULL,
			ACTION_BACKPACK_1,
			ACTION_BACKPACK_2,
			ACTION_MECHADENDRITE_1,
			ACTION_MECHADENDRITE_2,
			ACTION_SKILL_1,
			ACTION_EVENT_1,
			ACTION_EVENT_2,
			ACTION_EVENT_3
		}

		#endregion
	}
}
