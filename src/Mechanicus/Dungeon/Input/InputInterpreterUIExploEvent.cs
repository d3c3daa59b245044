/*
 * Forwards dialog input from two sources to its own events. Three raw action bindings become
 * numbered choices. Global InputEvents for a chosen dialog action, the dialog's end action and the
 * closing of an event are relayed only while dependencies are enabled. Subscribers therefore get
 * one path, whether the input came from a raw binding or from the shared event hub.
 */
using System;
using ZenveVik.Inputs;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Input 
{
	public class InputInterpreterUIExploEvent : InputInterpreter
	{
        public event Action<DungeonEventDialogActionInfo> OnDialogEventActionTriggered;

        public event Action<int> OnDialogEventActionIndexTriggered;

        public event Action OnDialogEventEndActionTriggered;

        public event Action<INodeDungeonEvent> OnEventCloseTriggered;

        public override void CleanEvents()
        {
            OnDialogEventActionTriggered = null;
            OnDialogEventActionIndexTriggered = null;
            OnDialogEventEndActionTriggered = null;
            OnEventCloseTriggered = null;
        }

        protected override void SetupBindings()
        {
            // The raw action numbers start at one while the forwarded index starts at zero:
            // ACTION_EVENT_1 raises index 0 and ACTION_EVENT_3 raises index 2.
            this.AddActionCallback(InputEnum.RAW.ACTION_EVENT_1, DialogEventAction0Triggered);
            this.AddActionCallback(InputEnum.RAW.ACTION_EVENT_2, DialogEventAction1Triggered);
            this.AddActionCallback(InputEnum.RAW.ACTION_EVENT_3, DialogEventAction2Triggered);
        }

        public override System.Collections.Generic.IEnumerable<Type> GetDependencies()
        {
            return null;
        }

        protected override void EnableDependencies()
        {
            // Each Listen here must be matched by the Unlisten in DisableDependencies with the
            // same method, or the global events keep calling into this instance after it is
            // disabled.
            InputEvents.OnDialogEventActionTriggered.Listen(DialogEventActionTriggered);
            InputEvents.OnDialogEventEndActionTriggered.Listen(DialogEventEndActionTriggered);
            InputEvents.OnEventCloseTriggered.Listen(EventCloseTriggered);
        }

        protected override void DisableDependencies()
        {
            InputEvents.OnDialogEventActionTriggered.Unlisten(DialogEventActionTriggered);
            InputEvents.OnDialogEventEndActionTriggered.Unlisten(DialogEventEndActionTriggered);
            InputEvents.OnEventCloseTriggered.Unlisten(EventCloseTriggered);
        }

        /// <summary>
        /// Passes the closed node event through so subscribers know which event ended.
        /// </summary>
        void EventCloseTriggered(INodeDungeonEvent nodeEvent)
        {
            if (this.OnEventCloseTriggered != null)
            {
                OnEventCloseTriggered(nodeEvent);
            }
        }

        void DialogEventAction0Triggered()
        {
            DialogEventActionIndexTriggered(0);
        }

        void DialogEventAction1Triggered()
        {
            DialogEventActionIndexTriggered(1);
        }

        void DialogEventAction2Triggered()
        {
            DialogEventActionIndexTriggered(2);
        }

        /// <summary>
        /// Shared by the three binding handlers; with no subscribers the index is dropped.
        /// </summary>
        void DialogEventActionIndexTriggered(int index)
        {
            if (this.OnDialogEventActionIndexTriggered != null)
            {
                OnDialogEventActionIndexTriggered(index);
            }
        }

        void DialogEventActionTriggered(DungeonEventDialogActionInfo info)
        {
            if (this.OnDialogEventActionTriggered != null)
            {
                OnDialogEventActionTriggered(info);
            }
        }

        void DialogEventEndActionTriggered()
        {
            if (this.OnDialogEventEndActionTriggered != null)
            {
                OnDialogEventEndActionTriggered();
            }
        }
    }
}
