namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A target a search saw but cannot pick, with the reason given by the implementing type.
    /// </summary>
    public interface ITargetUnavailable<TSource, TTarget>
    {
        TTarget Target { get; }
    }
}
