using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Sets the blackstone counter of the dungeon UI to the given quantity, without the gain
    /// animation, and completes at once.
    /// </summary>
    public class StepUIResourceDataInitialize : Step
    {
        private readonly int quantity;

        public StepUIResourceDataInitialize(int quantity)
        {
            this.quantity = quantity;
        }

        public override void Start()
        {
            UIManager.GetUI<UIResourceBlackstone>().Initialize(quantity);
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
            return base.ToString() + " quantity: " + quantity;
        }
    }
}
