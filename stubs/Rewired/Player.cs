// Stand-in for the input library's Player (Rewired): the value of each input action, by action id, from -1 to 1, that a
// test or the Player program sets (SetAxis, Press, Release). An action counts as a pressed button from +0.5 on, as a pressed
// negative button from -0.5 down; "down" and "up" hold for the frame in which the change was made. The pad that gave the
// input becomes the last active controller of its type.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        const float ButtonThreshold = 0.5f;

        sealed class ActionState
        {
            public float value;
            public float valueBefore;
            public int frame = -1;
        }

        readonly Dictionary<int, ActionState> actions = new Dictionary<int, ActionState>();
        readonly ControllerHelper controllerHelper = new ControllerHelper();

        public ControllerHelper controllers
        {
            get { return controllerHelper; }
        }

        /// <summary>Sets an action's value (-1..1) now; source, when given, becomes the last active controller of its type.</summary>
        public void SetAxis(int actionId, float value, Controller source = null)
        {
            if (!actions.TryGetValue(actionId, out ActionState state))
            {
                state = new ActionState();
                actions[actionId] = state;
            }
            if (state.frame != Time.frameCount)
                state.valueBefore = state.value;
            state.value = Mathf.Clamp(value, -1f, 1f);
            state.frame = Time.frameCount;
            if (source != null)
                controllerHelper.lastActive[source.type] = source;
        }

        /// <summary>Presses the button of an action (its value becomes 1).</summary>
        public void Press(int actionId, Controller source = null)
        {
            SetAxis(actionId, 1f, source);
        }

        /// <summary>Lets go of an action (its value becomes 0).</summary>
        public void Release(int actionId)
        {
            SetAxis(actionId, 0f);
        }

        /// <summary>Lets go of every action and forgets the controllers used.</summary>
        public void Clear()
        {
            actions.Clear();
            controllerHelper.lastActive.Clear();
        }

        // The value of the action in this frame, and the one it had before the frame's change.
        float Value(int actionId, bool before = false)
        {
            if (!actions.TryGetValue(actionId, out ActionState state))
                return 0f;
            return before && state.frame == Time.frameCount ? state.valueBefore : state.value;
        }

        public float GetAxis(int actionId)
        {
            return Value(actionId);
        }

        public bool GetButton(int actionId)
        {
            return Value(actionId) >= ButtonThreshold;
        }

        public bool GetButtonDown(int actionId)
        {
            return Value(actionId) >= ButtonThreshold && Value(actionId, true) < ButtonThreshold;
        }

        public bool GetButtonUp(int actionId)
        {
            return Value(actionId) < ButtonThreshold && Value(actionId, true) >= ButtonThreshold;
        }

        public bool GetNegativeButtonDown(int actionId)
        {
            return Value(actionId) <= -ButtonThreshold && Value(actionId, true) > -ButtonThreshold;
        }

        /// <summary>Whether any action is held as a button, either way.</summary>
        public bool GetAnyButton()
        {
            foreach (ActionState state in actions.Values)
                if (Mathf.Abs(state.value) >= ButtonThreshold)
                    return true;
            return false;
        }

        /// <summary>The controllers assigned to a player, and the one of each type used last.</summary>
        public sealed class ControllerHelper
        {
            internal readonly Dictionary<ControllerType, Controller> lastActive = new Dictionary<ControllerType, Controller>();

            public Controller GetLastActiveController(ControllerType controllerType)
            {
                return lastActive.TryGetValue(controllerType, out Controller controller) ? controller : null;
            }
        }
    }
}
