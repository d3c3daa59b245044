/*
 * Reveals a dungeon event node and decides whether its trigger ends up interactable or hidden. It
 * makes the node's game object visible, then runs the event's own show task. That task gets full
 * scale in the mechanicus's current room and half scale anywhere else. The event then checks its
 * execution constraints. Only an event that can execute and sits in the current room becomes
 * interactable; every other case hides the UI trigger. Door events also have their room-tile
 * trigger shown or hidden to match.
 */
using System;
using System.Collections;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventShow : TaskItem<INodeDungeonEvent>
    {
        public TaskINodeDungeonEventShow(INodeDungeonEvent nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            AppendStep(new StepGameObjectShow(item.GetNode().gameObject));

            // Compares the event's room with the room stored on the mechanicus data. For example,
            // an event in a room the party is not in gives false and a scale of 0.5.
            bool isCurrentRoom = DungeonManager.GetMechanicus().data.room == item.GetRoom();
            float scale =  isCurrentRoom ? 1f : 0.5f;
            
            // The event supplies its own show task for the chosen scale. Whatever that task queues
            // comes before the steps appended below, so those later steps set the trigger's final
            // state.
            yield return Execute(item.GetTaskShow(scale));
           
            // An event whose constraints forbid execution is hidden even in the current room, and
            // the task stops here.
            if (!SearchINodeDungeonEventConstraints.CanExecute(item))
            {
                if (item is INodeDungeonEventDoor doord)
                {
                    AppendStep(new StepRoomTileEventTriggerHide(doord));
                }

                AppendStep(new StepUIDungeonEventTriggerHide(item));
                yield break;
            }
            
            if (isCurrentRoom && SearchINodeDungeonEventConstraints.CanExecute(item))
            {
                if (item is INodeDungeonEventDoor door)
                {
                    AppendStep(new StepRoomTileEventTriggerShow(door));
                }
                // Passing true makes the trigger interactable; this is the only branch that does
                // so.
                AppendStep(new StepUIDungeonEventTriggerInteractable(item, true));
            }
            else
            {
                if (item is INodeDungeonEventDoor door)
                {
                    AppendStep(new StepRoomTileEventTriggerHide(door));
                }
                AppendStep(new StepUIDungeonEventTriggerHide(item));
            }
        }
    }
 }
