/*
 * Timeline step that hides the UILoading screen over a duration, 0.3f by default. The step returns
 * true on its first Update and does not wait for that duration to pass.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUILoadingHide : Step
    {
        private float duration;
        
        public StepUILoadingHide(float duration = 0.3f) 
        {
            this.duration = duration;
        }

        public override void Start()
        {
            UILoading.Instance.Hide(duration);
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
