using ZenveVik.Utils.Fmod;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Starts the battle music instance with a fade in (seconds), and completes in the same frame
    /// while the music plays on. A battle music already playing is left as it is.
    /// </summary>
    public class StepFmodEventInstanceStartBattleMusic : StepItem<FmodEventInstance>
    {
        readonly float fadeIn;

        public StepFmodEventInstanceStartBattleMusic(FmodEventInstance music, float fadeIn = 0f) : base(music)
        {
            this.fadeIn = fadeIn;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            FmodConfig.StartBattleMusic(item, fadeIn);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }
    }
}
