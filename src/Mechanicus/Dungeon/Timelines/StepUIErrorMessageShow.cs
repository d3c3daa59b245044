/*
 * Timeline step that shows an error text on the UIErrorMessage panel for a given duration, 1.3f
 * unless the caller passes another. The step finishes on its first Update and leaves the timing to
 * the panel.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIErrorMessageShow : Step
    {
		private string txtError;
		private readonly float duration;
		
        public StepUIErrorMessageShow(string txtError, float duration = 1.3f)
		{			
			this.txtError = txtError;
			this.duration = duration;
		}

        public override void Start()
        {
            UIManager.GetUI<UIErrorMessage>().Show(txtError, duration);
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
