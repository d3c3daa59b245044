using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Unlocks a blueprint in the ark's save for the player who found it; a blueprint already
    /// unlocked stays as it is.
    /// </summary>
    public class GameEffectNodePlayerUnlockBlueprint : GameEffect
    {
        private readonly NodePlayer nodePlayer;
        private readonly Blueprint blueprint;

        public GameEffectNodePlayerUnlockBlueprint(NodePlayer nodePlayer, Blueprint blueprint)
        {
            this.nodePlayer = nodePlayer;
            this.blueprint = blueprint;
        }

        public override void Apply()
        {
            if (blueprint == null)
            {
                return;
            }

            SaveManager.Get().dataArk.tech.UnlockBlueprint(blueprint);
        }

        public override string ToString()
        {
            return base.ToString() + " player: " + nodePlayer + " blueprint: " + (blueprint != null ? blueprint.name : "null");
        }
    }
}
