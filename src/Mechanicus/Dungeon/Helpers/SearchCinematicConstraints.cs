using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the cinematics of a mission.
    /// </summary>
    public static class SearchCinematicConstraints
    {
        /// <summary>
        /// The step of the cinematic that waits for the trigger now, or null when none does or
        /// there is no cinematic.
        /// </summary>
        public static CinematicStep HasCinematic(Cinematic cinematic, Cinematic.TRIGGERS trigger)
        {
            if (cinematic == null)
            {
                return null;
            }

            return cinematic.GetStep(trigger);
        }
    }
}
