using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task played by a cinematic step; it is told which cinematic and step it belongs to before
    /// each run.
    /// </summary>
    public interface ITaskCinematic : ITask
    {
        void SetCinematic(Cinematic cinematic, CinematicStep step);
    }
}
