namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// A placeholder step; the timeline plays the step returned by GetStep in its place.
    /// </summary>
    public interface IStepFactory
    {
        IStep GetStep();
    }
}
