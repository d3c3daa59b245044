// Stand-in for the input library's controllers (Rewired): Controller, its ControllerType, and Joystick, a pad identified by
// the id of its hardware model.
using System;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard = 0,
        Mouse = 1,
        Joystick = 2,
        Custom = 20
    }

    public class Controller
    {
        readonly int controllerId;
        readonly ControllerType controllerType;

        public Controller(int id, string name, ControllerType type)
        {
            controllerId = id;
            this.name = name;
            controllerType = type;
        }

        public int id
        {
            get { return controllerId; }
        }

        public string name { get; set; }

        public ControllerType type
        {
            get { return controllerType; }
        }

        public bool isConnected { get; set; } = true;

        public override string ToString()
        {
            return name;
        }
    }

    public class Joystick : Controller
    {
        readonly Guid hardwareType;

        public Joystick(int id, string name, Guid hardwareTypeGuid) : base(id, name, ControllerType.Joystick)
        {
            hardwareType = hardwareTypeGuid;
        }

        /// <summary>The id of the pad's hardware model (Guid.Empty when the model is not known).</summary>
        public Guid hardwareTypeGuid
        {
            get { return hardwareType; }
        }
    }
}
