namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// One change of the game state. Tasks and actions apply it at once, while the steps that show
    /// the change are only queued on the timeline.
    /// </summary>
    public abstract class GameEffect
    {
        public abstract void Apply();

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
