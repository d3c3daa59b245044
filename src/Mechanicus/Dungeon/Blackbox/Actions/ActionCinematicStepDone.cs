using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A step of a cinematic has played: it is marked done, so the next step becomes the current
    /// one (saved with the cinematic's data).
    /// </summary>
    public class ActionCinematicStepDone : ActionItem<Cinematic>
    {
        private readonly CinematicStep step;

        public ActionCinematicStepDone(Cinematic cinematic, CinematicStep step) : base(cinematic)
        {
            this.step = step;
        }

        public override void ManageGameEffects()
        {
            if (item == null || step == null)
            {
                return;
            }

            item.SetDone(step);
        }

        public override void ManageSteps()
        {
        }
    }
}
