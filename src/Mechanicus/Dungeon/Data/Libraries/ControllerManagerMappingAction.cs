/*
 * Base for per-action mappings: GetControllerMapping reads the detected pad type and calls the
 * matching subclass hook. NONE yields CONTROLLER_MAPPING.NONE and UNKNOWN reuses the Xbox mapping.
 * Since GetGamepadType gives NONE in mouse mode before any pad is cached, mappings resolve to NONE
 * then.
 */
namespace Mechanicus.Dungeon.Data.Libraries
{
	public abstract class ControllerManagerMappingAction
	{
		public ControllerManager.CONTROLLER_MAPPING GetControllerMapping()
		{
			switch (ControllerManager.GetGamepadType())
			{
				case ControllerManager.GAMEPAD_TYPE.NONE: return ControllerManager.CONTROLLER_MAPPING.NONE;
				case ControllerManager.GAMEPAD_TYPE.XBOX: return GetXboxMapping();
				case ControllerManager.GAMEPAD_TYPE.PS4: return GetPs4Mapping();
				case ControllerManager.GAMEPAD_TYPE.SWITCH: return GetSwitchMapping();
				case ControllerManager.GAMEPAD_TYPE.UNKNOWN: return GetXboxMapping();
				default: return ControllerManager.CONTROLLER_MAPPING.NONE;
			}
		}
		protected abstract ControllerManager.CONTROLLER_MAPPING GetXboxMapping();
		protected abstract ControllerManager.CONTROLLER_MAPPING GetPs4Mapping();
		protected abstract ControllerManager.CONTROLLER_MAPPING GetSwitchMapping();
	}
}
