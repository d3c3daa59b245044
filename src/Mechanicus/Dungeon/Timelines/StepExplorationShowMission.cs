using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Displays the mission's title, with its number in the campaign, as the exploration starts.
    /// The step finishes at once while the title shows for its duration.
    /// </summary>
    public class StepExplorationShowMission : Step
    {
        private const float DURATION = 3f;

        private readonly string missionTitle;
        private readonly int missionNumber;

        public StepExplorationShowMission(string missionTitle, int missionNumber)
        {
            this.missionTitle = missionTitle;
            this.missionNumber = missionNumber;
        }

        public override void Start()
        {
            UIManager.GetUI<UIObjectiveStart>().Display(missionNumber + ". " + missionTitle, DURATION);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
