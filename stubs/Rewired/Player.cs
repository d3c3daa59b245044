// Stand-in for the input library's Player (Rewired): no device is read here, so no action is ever pressed, every axis is at
// 0 and no controller has been used.
namespace Rewired
{
    public class Player
    {
        readonly ControllerHelper controllerHelper = new ControllerHelper();

        public ControllerHelper controllers
        {
            get { return controllerHelper; }
        }

        public float GetAxis(int actionId)
        {
            return 0f;
        }

        public bool GetButton(int actionId)
        {
            return false;
        }

        public bool GetButtonDown(int actionId)
        {
            return false;
        }

        public bool GetButtonUp(int actionId)
        {
            return false;
        }

        public bool GetNegativeButtonDown(int actionId)
        {
            return false;
        }

        public bool GetAnyButton()
        {
            return false;
        }

        /// <summary>The controllers assigned to a player, and the one of each type used last.</summary>
        public sealed class ControllerHelper
        {
            public Controller GetLastActiveController(ControllerType controllerType)
            {
                return null;
            }
        }
    }
}
