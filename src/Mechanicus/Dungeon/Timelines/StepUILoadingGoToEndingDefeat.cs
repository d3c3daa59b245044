/*
 * Timeline step that starts a loading transition through the UILoading singleton to
 * GameStateConfig.endingDefeat, passing null and true as the other GoTo arguments, and finishes at
 * once.
 */
using Mechanicus.Config;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUILoadingGoToEndingDefeat : Step
    {
        public StepUILoadingGoToEndingDefeat() {}

        public override void Start()
        {
            UILoading.Instance.GoTo(GameStateConfig.endingDefeat, null, true);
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
