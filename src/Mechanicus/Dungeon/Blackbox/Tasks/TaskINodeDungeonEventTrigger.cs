/*
 * Runs when the player triggers a dungeon event. For the tutorial's end event it first stops the
 * exploration music. The first time an event is triggered, it records the event's start and shows
 * the room-objective tutorial popup if the event has an objective. It then records the trigger
 * itself. Finally it either runs the event's no-dialog actions directly or opens the exploration
 * dialog.
 */
using System.Collections;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskINodeDungeonEventTrigger : TaskItem<INodeDungeonEvent>
    {
        public TaskINodeDungeonEventTrigger(INodeDungeonEvent nodeEvent) : base(nodeEvent)
        {
        }

        public override IEnumerator Execute()
        {
            DungeonEvent dungeonEvent = item.GetDungeonEvent();
            if (dungeonEvent == ZenveVik.AssetLibrary.AssetLibrary.Get<StoryLibrary>().tutorialEndEvent)
            {
                AppendStep(new StepExplorationFmodMusicStop());
            }

            bool isFirstTime = false;
            // IsStarted is read before ActionINodeDungeonEventStart is added, so isFirstTime is
            // true only on the first trigger. That flag is passed on to the dialog task.
            if (!item.IsStarted)
            {
                isFirstTime = true;
                AddAction(new ActionINodeDungeonEventStart(item));
                if (item.GetObjective() != null)
                {
                    yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
                        ZenveVik.AssetLibrary.AssetLibrary.Get<StoryLibrary>().tutoExploRoomObjective.messages,
                        SaveManager.Get().dataArk.story.tutoExploRoomObjective, 0f));
                }
            }

            AddAction(new ActionDungeonEventTriggered(item));

            // Events marked noDialog run their noDialogActions and return without opening any
            // dialog.
            if (dungeonEvent.noDialog)
            {
                yield return Execute(new TaskINodeDungeonEventActionTrigger(item, dungeonEvent.noDialogActions, true, true));
                yield break;
            }

            yield return Execute(new TaskExploEventDialog(item, true, true, isFirstTime));
        }
    }
}
