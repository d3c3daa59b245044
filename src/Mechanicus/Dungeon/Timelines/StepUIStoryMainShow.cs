using System.Collections.Generic;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays a dialog in the main story panel of the dungeon and blocks its layer until the
    /// player has read or skipped every message. An empty dialog completes at once.
    /// </summary>
    public class StepUIStoryMainShow : Step
    {
        private readonly List<StoryManager.StoryMessage> messages;

        private bool ended;

        public StepUIStoryMainShow(List<StoryManager.StoryMessage> messages)
        {
            this.messages = messages;
        }

        public override void Start()
        {
            ended = false;

            UIDungeonDialogStoryManager storyManager = UIManager.GetUI<UIDungeonDialogStoryManager>();
            if (storyManager == null || messages == null || messages.Count == 0)
            {
                ended = true;
                return;
            }

            storyManager.StartStory(messages, OnStoryEnd);
        }

        public override bool Update(float deltaTime)
        {
            return ended;
        }

        public override void End()
        {
        }

        private void OnStoryEnd()
        {
            ended = true;
        }

        public override string ToString()
        {
            return base.ToString() + " messages: " + (messages != null ? messages.Count : 0);
        }
    }
}
