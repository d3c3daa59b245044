using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The platform is up for good: it counts as emerged (a load no longer keeps its nodes under
    /// it), and the floor shakes as it locks in place.
    /// </summary>
    public class ActionEmergePlatformEmergeEnded : ActionItem<EmergePlatform>
    {
        private const float SHAKE_TRAUMA = 0.3f;

        public ActionEmergePlatformEmergeEnded(EmergePlatform platform) : base(platform)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.SetEmerged(true);
        }

        public override void ManageSteps()
        {
            if (BattleManager.engine3D == null || BattleManager.engine3D.containerCamera == null)
            {
                return;
            }

            AppendStep(new StepCameraShake(BattleManager.engine3D.containerCamera, SHAKE_TRAUMA));
        }
    }
}
