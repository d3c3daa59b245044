using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Makes a servoskull follow a node, at the given place around it; a null node leaves it
    /// following nothing.
    /// </summary>
    public class GameEffectNodeServoskullSetFollow : GameEffect
    {
        private readonly NodeServoskull nodeServoskull;
        private readonly Node follow;
        private readonly int index;

        public GameEffectNodeServoskullSetFollow(NodeServoskull nodeServoskull, Node follow, int index)
        {
            this.nodeServoskull = nodeServoskull;
            this.follow = follow;
            this.index = index;
        }

        public override void Apply()
        {
            if (nodeServoskull == null || nodeServoskull.data == null)
            {
                return;
            }

            nodeServoskull.data.SetFollow(follow, index);
        }

        public override string ToString()
        {
            return base.ToString() + " servoskull: " + nodeServoskull + " follow: " + follow + " index: " + index;
        }
    }
}
