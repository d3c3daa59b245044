using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the info lines that follow the mouse, and completes at once.
    /// </summary>
    public class StepUIMouseInfoHide : Step
    {
        public StepUIMouseInfoHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIMouseInfo>().Hide();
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
