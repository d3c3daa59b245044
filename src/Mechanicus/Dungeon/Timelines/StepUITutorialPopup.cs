using System;
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Opens a tutorial popup at the given place of the screen and blocks its layer until the
    /// player has read it. A tutorial already seen is not shown again: the step then completes at
    /// once. The end callback runs in both cases, once the popup is closed or skipped.
    /// </summary>
    public class StepUITutorialPopup : Step
    {
        private readonly UITutoStoryManager.POSITION position;
        private readonly List<StoryManager.StoryMessage> messages;
        private readonly SaveDataArkMechanicusStory.TutorialState tutorialState;
        private readonly Action onEnd;

        private Action onStarted;
        private bool ended;

        public StepUITutorialPopup(UITutoStoryManager.POSITION position, List<StoryManager.StoryMessage> messages, SaveDataArkMechanicusStory.TutorialState tutorialState, Action onEnd = null)
        {
            this.position = position;
            this.messages = messages;
            this.tutorialState = tutorialState;
            this.onEnd = onEnd;
        }

        /// <summary>
        /// Runs when the step starts, just before the popup opens; for example to take the input
        /// away from the game while the popup is read.
        /// </summary>
        public StepUITutorialPopup SetStepStarted(Action onStarted)
        {
            this.onStarted = onStarted;
            return this;
        }

        public override void Start()
        {
            ended = false;

            onStarted?.Invoke();

            UITutoStoryManager tutoStoryManager = UITutoStoryManager.Instance;
            if (tutoStoryManager == null || tutorialState == null || tutorialState.isEnded || messages == null || messages.Count == 0)
            {
                OnTutoEnd();
                return;
            }

            tutoStoryManager.TryOpen(position, messages, tutorialState, OnTutoEnd);
        }

        public override bool Update(float deltaTime)
        {
            return ended;
        }

        public override void End()
        {
        }

        private void OnTutoEnd()
        {
            if (ended)
            {
                return;
            }

            ended = true;
            onEnd?.Invoke();
        }
    }
}
