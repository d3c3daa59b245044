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
        internal readonly ControllerType type;

        protected Controller(ControllerType type)
        {
            this.type = type;
        }
    }

    public class Joystick : Controller
    {
        /// <summary>A pad of the hardware model with this id (Guid.Empty when the model is not known).</summary>
        public Joystick(Guid hardwareTypeGuid) : base(ControllerType.Joystick)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }

        /// <summary>The id of the pad's hardware model (Guid.Empty when the model is not known).</summary>
        public Guid hardwareTypeGuid { get; }
    }
}
