/*
 * Maps SUBMIT and CANCEL to handler objects. GetControllerMapping returns the handler's
 * pad-specific mapping, while NONE or any unlisted action gives CONTROLLER_MAPPING.NONE, which is
 * action id 0.
 */
using System.Collections.Generic;

namespace Mechanicus.Dungeon.Data.Libraries
{
	public static class ControllerManagerMapping
	{
		private static Dictionary<ControllerManager.ACTION, ControllerManagerMappingAction> mapping = new Dictionary<ControllerManager.ACTION, ControllerManagerMappingAction>()
		{
			{ControllerManager.ACTION.CANCEL, new ControllerManagerMappingCancel() },
			{ControllerManager.ACTION.SUBMIT, new ControllerManagerMappingSubmit() },
		};

		public static ControllerManager.CONTROLLER_MAPPING GetControllerMapping(ControllerManager.ACTION action)
		{
			if(!mapping.TryGetValue(action, out ControllerManagerMappingAction result))
			{
				return ControllerManager.CONTROLLER_MAPPING.NONE;
			}
			return result.GetControllerMapping();
		}
	}
}
