/*
 * Timeline step that starts the UIExploControl panel's ShowSequence with a duration, 3f unless the
 * caller passes another. The step finishes on its first Update without waiting for the sequence.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIExploControlShowDuration : Step
    {
		private readonly float duration;
		
        public StepUIExploControlShowDuration(float duration = 3f) 
		{
			this.duration = duration;
		}

        public override void Start()
        {
            UIManager.GetUI<UIExploControl>().ShowSequence(duration);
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
