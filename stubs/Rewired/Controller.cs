// Stand-in for the input library's controllers (Rewired): Controller, its ControllerType, and Joystick, a pad identified by
// the id of its hardware model.
using System;

namespace Rewired
{
    public enum ControllerType
    {
        Joystick = 2
    }

    public class Controller
    {
    }

    public class Joystick : Controller
    {
        /// <summary>The id of the pad's hardware model (Guid.Empty when the model is not known).</summary>
        public Guid hardwareTypeGuid { get; }
    }
}
