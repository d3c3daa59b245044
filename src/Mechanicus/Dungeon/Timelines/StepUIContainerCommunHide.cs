using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the common container of the dungeon UI, and completes at once.
    /// </summary>
    public class StepUIContainerCommunHide : Step
    {
        public StepUIContainerCommunHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIContainerCommon>().Hide();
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
