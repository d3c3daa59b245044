using ZenveVik.Inputs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using System;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Raises the awakening gauge by nb. If the alarm level changes, it shows the new-level popup,
    /// then activates awakable nodes and notifies listeners.
    /// </summary>
    public class TaskDungeonAwakeIncrease : Task, ITaskInstant
    {
        public static event Action<int, int> OnAwakeIncrease;

        private readonly int nb;
        private bool newLevelEnded = false;

        public TaskDungeonAwakeIncrease(int nb) : base()
        {
            this.nb = nb;
        }

        public override IEnumerator Execute()
        {
            if (!SearchDungeonConstraints.AwakeningGaugeActive())
            {
                yield break;
            }

            // Captured before the increase so a level change can be detected after the modifier
            // refresh.
            AWAKE_LEVEL level = DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel();

            // Add Increase
            AddAction(new Actions.ActionDungeonAwakeIncrease(nb));

            yield return Execute(new TaskDungeonModifierRefresh());

            // The popup runs only when the alarm level actually changed, not on every increase.
            if (level != DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel())
            {
                yield return NewLevel();
            }

            // Check if node awakable need to be activate (1 level)

            // Get awakable nodes
            System.Collections.Generic.List<Entities.INodeAwakable> awakables = SearchINodeAwakableFactory.GetAll();
            // A node is activated when the current alarm level has reached its awake level. This
            // check is made for every node on every increase.
            foreach (Entities.INodeAwakable nodeAwakable in awakables)
            {
                // If less, do nothing
                if (DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel() < nodeAwakable.GetAwakeLevel())
                    continue;

                yield return Execute(new TaskINodeAwakableActivate(nodeAwakable));
                // Nodes that are not INodeInteractive give null here, and Active then does
                // nothing.
                yield return Active(nodeAwakable as Entities.INodeInteractive);
            }

            // Fires last, with the gauge value and maximum after all activations.
            OnAwakeIncrease?.Invoke(DungeonManager.dungeonAwakeGauge.GetAwakeValue(), DungeonManager.dungeonAwakeGauge.GetMaxAwakeValue());
        }

        /// <summary>
        /// The awakening input context is set before the popup is shown so Continue can be read.
        /// Hiding the popup and switching to InputContextNone wait until the player continues.
        /// </summary>
        private IEnumerator NewLevel()
        {
            DungeonModifier modifier = DungeonManager.GetDungeonModifier(DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel());

            AppendStep(new StepInputContext<InputContextUINecronAwakening>(InputType.Keyboard));
            AppendStep(new StepUIDungeonAwakePopupShow(modifier));

            InputManager.Get<InputContextUINecronAwakening, InputInterpreterUINecronAwakening>().OnContinueTriggered += OnContinueTriggered;
            // The handler is subscribed only for this wait and removed right after it.
            yield return new UnityEngine.WaitUntil(() =>
            {
                return newLevelEnded;
            });
            InputManager.Get<InputContextUINecronAwakening, InputInterpreterUINecronAwakening>().OnContinueTriggered -= OnContinueTriggered;

            AppendStep(new StepUIDungeonAwakePopupHide());
            AppendStep(new StepInputContext<InputContextNone>(InputType.Keyboard));

            // The tutorial is queued only after the popup has closed.
            yield return Execute(new TaskTutorialPopup(ArkMechanicus.UI.UITutoStoryManager.POSITION.MIDDLE,
                ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.StoryLibrary>().tutoExploAwakeIncrease.messages,
                Saves.SaveManager.Get().dataArk.story.tutoExploAwakeIncrease));
        }

        private void OnContinueTriggered()
        {
            newLevelEnded = true;
        }

        private IEnumerator Active(Entities.INodeInteractive nodeInteractive)
        {
            if (nodeInteractive == null)
            {
                yield break;
            }

            // Interactive
            yield return Execute(new TaskINodeInteractiveAutoExecuteWhenAwakeGaugeIncrease(nodeInteractive, false));
            yield break;
        }
    }
}
