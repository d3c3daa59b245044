// Stand-in for the input library's Player (Rewired): the state of each input action, by action id, as a value from -1 to 1
// that a test or the Player program sets (SetAxis, Press, Release). An action counts as a pressed button when its value
// reaches +0.5, as a pressed negative button when it reaches -0.5; "down" and "up" hold for the frame in which the change was
// made. The controllers it owns are in controllers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        public const float ButtonThreshold = 0.5f;

        sealed class ActionState
        {
            public float value;
            public int downFrame = -1;
            public int upFrame = -1;
            public int negativeDownFrame = -1;
            public int negativeUpFrame = -1;
        }

        readonly int playerId;
        readonly Dictionary<int, ActionState> actions = new Dictionary<int, ActionState>();
        readonly ControllerHelper controllerHelper;

        public Player(int id, string name)
        {
            playerId = id;
            this.name = name;
            controllerHelper = new ControllerHelper(this);
        }

        public int id
        {
            get { return playerId; }
        }

        public string name { get; set; }

        public ControllerHelper controllers
        {
            get { return controllerHelper; }
        }

        /// <summary>Sets an action's value (-1..1); source, when given, becomes the last active controller of its type.</summary>
        public void SetAxis(int actionId, float value, Controller source = null)
        {
            value = Mathf.Clamp(value, -1f, 1f);
            if (!actions.TryGetValue(actionId, out ActionState state))
            {
                state = new ActionState();
                actions[actionId] = state;
            }
            int frame = Time.frameCount;
            bool wasPositive = state.value >= ButtonThreshold;
            bool wasNegative = state.value <= -ButtonThreshold;
            bool isPositive = value >= ButtonThreshold;
            bool isNegative = value <= -ButtonThreshold;
            if (isPositive && !wasPositive)
                state.downFrame = frame;
            if (!isPositive && wasPositive)
                state.upFrame = frame;
            if (isNegative && !wasNegative)
                state.negativeDownFrame = frame;
            if (!isNegative && wasNegative)
                state.negativeUpFrame = frame;
            state.value = value;
            if (source != null && value != 0f)
                controllerHelper.MarkActive(source);
        }

        /// <summary>Presses the button of an action (its value becomes 1).</summary>
        public void Press(int actionId, Controller source = null)
        {
            SetAxis(actionId, 1f, source);
        }

        /// <summary>Presses the negative button of an action (its value becomes -1).</summary>
        public void PressNegative(int actionId, Controller source = null)
        {
            SetAxis(actionId, -1f, source);
        }

        /// <summary>Lets go of an action (its value becomes 0).</summary>
        public void Release(int actionId)
        {
            SetAxis(actionId, 0f);
        }

        /// <summary>Lets go of every action.</summary>
        public void ReleaseAll()
        {
            foreach (int actionId in new List<int>(actions.Keys))
                Release(actionId);
        }

        ActionState State(int actionId)
        {
            return actions.TryGetValue(actionId, out ActionState state) ? state : null;
        }

        public float GetAxis(int actionId)
        {
            ActionState state = State(actionId);
            return state != null ? state.value : 0f;
        }

        public float GetAxisRaw(int actionId)
        {
            float value = GetAxis(actionId);
            return value > 0f ? 1f : value < 0f ? -1f : 0f;
        }

        public bool GetButton(int actionId)
        {
            return GetAxis(actionId) >= ButtonThreshold;
        }

        public bool GetButtonDown(int actionId)
        {
            ActionState state = State(actionId);
            return state != null && state.downFrame == Time.frameCount && state.value >= ButtonThreshold;
        }

        public bool GetButtonUp(int actionId)
        {
            ActionState state = State(actionId);
            return state != null && state.upFrame == Time.frameCount && state.value < ButtonThreshold;
        }

        public bool GetNegativeButton(int actionId)
        {
            return GetAxis(actionId) <= -ButtonThreshold;
        }

        public bool GetNegativeButtonDown(int actionId)
        {
            ActionState state = State(actionId);
            return state != null && state.negativeDownFrame == Time.frameCount && state.value <= -ButtonThreshold;
        }

        public bool GetNegativeButtonUp(int actionId)
        {
            ActionState state = State(actionId);
            return state != null && state.negativeUpFrame == Time.frameCount && state.value > -ButtonThreshold;
        }

        /// <summary>Whether any action is held as a button, either way.</summary>
        public bool GetAnyButton()
        {
            foreach (ActionState state in actions.Values)
                if (state.value >= ButtonThreshold || state.value <= -ButtonThreshold)
                    return true;
            return false;
        }

        public bool GetAnyButtonDown()
        {
            int frame = Time.frameCount;
            foreach (ActionState state in actions.Values)
                if (state.downFrame == frame && state.value >= ButtonThreshold || state.negativeDownFrame == frame && state.value <= -ButtonThreshold)
                    return true;
            return false;
        }

        /// <summary>The controllers assigned to a player, and the one of each type used last.</summary>
        public sealed class ControllerHelper
        {
            readonly Player owner;
            readonly List<Controller> assigned = new List<Controller>();
            readonly Dictionary<ControllerType, Controller> lastActive = new Dictionary<ControllerType, Controller>();
            Controller lastActiveAny;

            internal ControllerHelper(Player owner)
            {
                this.owner = owner;
            }

            public int joystickCount
            {
                get
                {
                    int count = 0;
                    foreach (Controller controller in assigned)
                        if (controller.type == ControllerType.Joystick)
                            count++;
                    return count;
                }
            }

            public IList<Joystick> Joysticks
            {
                get
                {
                    List<Joystick> joysticks = new List<Joystick>();
                    foreach (Controller controller in assigned)
                        if (controller is Joystick joystick)
                            joysticks.Add(joystick);
                    return joysticks;
                }
            }

            /// <summary>Assigns a controller (a pad plugged in) to the player; it becomes the last active one of its type.</summary>
            public void AddController(Controller controller)
            {
                if (controller == null || assigned.Contains(controller))
                    return;
                assigned.Add(controller);
                MarkActive(controller);
            }

            public void RemoveController(Controller controller)
            {
                assigned.Remove(controller);
                if (lastActive.TryGetValue(controller.type, out Controller last) && last == controller)
                    lastActive.Remove(controller.type);
                if (lastActiveAny == controller)
                    lastActiveAny = null;
            }

            public bool ContainsController(Controller controller)
            {
                return assigned.Contains(controller);
            }

            public Controller GetLastActiveController()
            {
                return lastActiveAny;
            }

            public Controller GetLastActiveController(ControllerType controllerType)
            {
                return lastActive.TryGetValue(controllerType, out Controller controller) ? controller : null;
            }

            internal void MarkActive(Controller controller)
            {
                if (!assigned.Contains(controller))
                    assigned.Add(controller);
                lastActive[controller.type] = controller;
                lastActiveAny = controller;
            }
        }
    }
}
