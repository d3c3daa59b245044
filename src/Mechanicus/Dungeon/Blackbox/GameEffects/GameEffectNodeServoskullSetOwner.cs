/*
 * Sets which techpriest owns a servoskull in the game state. The owner is fixed when the effect is
 * built and written to the servoskull's data by Apply.
 */
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Gives a servoskull to a techpriest; null leaves it without an owner.
    /// </summary>
    public class GameEffectNodeServoskullSetOwner : GameEffect
    {
        private readonly NodeServoskull nodeServoskull;
        private readonly NodeTechpriest owner;

        public GameEffectNodeServoskullSetOwner(NodeServoskull nodeServoskull, NodeTechpriest owner)
        {
            this.nodeServoskull = nodeServoskull;
            this.owner = owner;
        }

        public override void Apply()
        {
            // With no servoskull or no data, Apply does nothing, and the current owner stays as it
            // is.
            if (nodeServoskull == null || nodeServoskull.data == null)
            {
                return;
            }

            nodeServoskull.data.Owner = owner;
        }

        public override string ToString()
        {
            // A null owner or servoskull adds empty text here, because string concatenation treats
            // null as an empty string.
            return base.ToString() + " servoskull: " + nodeServoskull + " owner: " + owner;
        }
    }
}
