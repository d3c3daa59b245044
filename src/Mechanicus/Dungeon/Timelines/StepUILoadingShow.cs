/*
 * Timeline step that shows the UILoading screen over a duration, 0.3f by default, and, unlike the
 * other UI steps, holds the timeline until that same duration has run down in Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUILoadingShow : Step
    {
		private float duration;
		
        public StepUILoadingShow(float duration = 0.3f)
        {
            this.duration = duration;
        }

        public override void Start()
        {
            UILoading.Instance.Show(duration, null);
        }

        public override bool Update(float deltaTime)
        {
			// Counts the stored duration down in place: with 0.3 and frames of 0.2, the first
			// Update leaves 0.1 and returns false, the second leaves -0.1 and returns true.
			duration -= deltaTime;
			return duration <= 0; 
        }

        public override void End()
        {
        }
    }
}
