namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// One visual or presentational piece of work played by the timeline. Execute is called every
    /// frame until it reports completion.
    /// </summary>
    public interface IStep
    {
        void CreateBy(object creator);

        object GetCreator();

        bool IsCompleted();

        /// <summary>
        /// Advances the step by one frame; true once it is complete.
        /// </summary>
        bool Execute(float deltaTime);

        /// <summary>
        /// Drops the step before it is complete, for example when the timeline is cleared.
        /// </summary>
        void Destroy();
    }
}
