/*
 * Binds the submit action to a controller button per platform. Xbox and PS4 use the first
 * bottom-row action and Switch uses the second, the reverse of the cancel mapping.
 */
namespace Mechanicus.Dungeon.Data.Libraries
{
    public sealed class ControllerManagerMappingSubmit : ControllerManagerMappingAction
    {
        #region PUBLIC

        #region METHODS

        protected override ControllerManager.CONTROLLER_MAPPING GetXboxMapping()
        {
            return ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1;
        }

        protected override ControllerManager.CONTROLLER_MAPPING GetPs4Mapping()
        {
            return ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1;
        }

        /// <summary>
        /// Switch swaps the two bottom-row actions compared with the other pads.
        /// </summary>
        protected override ControllerManager.CONTROLLER_MAPPING GetSwitchMapping()
        {
            return ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_2;
        }

        #endregion

        #endregion
    }
}
