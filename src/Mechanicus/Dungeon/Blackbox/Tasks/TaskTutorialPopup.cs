using ZenveVik.Inputs;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Shows a tutorial popup and blocks keyboard and joystick input until it is closed. The
    /// earlier input contexts are restored afterwards.
    /// </summary>
    public class TaskTutorialPopup : Task, ITaskInstant
    {
        private readonly UITutoStoryManager.POSITION position;
        private readonly List<ArkMechanicus.UI.StoryManager.StoryMessage> messages;
        private readonly SaveDataArkMechanicusStory.TutorialState tutorialState;
        private readonly float wait;

        private bool tutoEnded = false;
        private List<InputContext> contexts;

        public TaskTutorialPopup(UITutoStoryManager.POSITION position, List<ArkMechanicus.UI.StoryManager.StoryMessage> messages, SaveDataArkMechanicusStory.TutorialState tutorialState, float wait = 0f)
        {
            this.position = position;
            this.messages = messages;
            this.tutorialState = tutorialState;
            this.wait = wait;
        }

        public override IEnumerator Execute()
        {
            // Nothing is shown when there is no tutorial state, when the tutorial has already
            // ended, or when the message list is empty or starts with null.
            if (tutorialState == null || tutorialState.isEnded || messages == null || messages.Count <= 0 || messages[0] == null)
                yield break;

            // Waits for queued steps to finish so the popup doesn't overlap them.
            yield return WaitUntilTimelineEmpty.Default;

            if (wait > 0)
                AppendStep(new StepWait(wait));

            // The context snapshot is taken when the step starts, not when it is queued, so it
            // captures the contexts in force just before the popup.
            AppendStep(new StepUITutorialPopup(position, messages, tutorialState, OnTutoEnd).SetStepStarted(() =>
            {
                contexts = InputManager.GetAllContexts().ToList();
                InputManager.SetContext<InputContextNone>(InputType.Keyboard);
                InputManager.SetContext<InputContextNone>(InputType.Joystick);
            }));

            yield return new WaitUntil(() =>
            {
                return tutoEnded;
            });

            // Restores the snapshot taken at step start, after OnTutoEnd has been called.
            InputManager.SetAllContexts(contexts);
        }

        private void OnTutoEnd()
        {
            tutoEnded = true;
        }
    }
}
