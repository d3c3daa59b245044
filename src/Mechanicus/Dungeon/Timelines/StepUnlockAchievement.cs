using ZenveVik.Platform;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Unlocks the achievement on the platform when the step plays, and completes in the same
    /// frame. Nothing happens when no platform is set up.
    /// </summary>
    public class StepUnlockAchievement : Step
    {
        readonly PlatformAchievement achievement;

        public StepUnlockAchievement(PlatformAchievement achievement)
        {
            this.achievement = achievement;
        }

        public override void Start()
        {
            Platform platform = Platform.Get();
            if (platform != null)
            {
                platform.UnlockAchievement(achievement);
            }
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
            return base.ToString() + " achievement: " + achievement.steamId;
        }
    }
}
