using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Removes the line drawn under the id, and completes at once. An id with no line does
    /// nothing.
    /// </summary>
    public class StepHUDLineHide : Step
    {
        private readonly object id;

        public StepHUDLineHide(object id)
        {
            this.id = id;
        }

        public override void Start()
        {
            HUDLine hud = HUDLine.Get();
            if (hud != null)
            {
                hud.Hide(id);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " id: " + id;
        }
    }
}
