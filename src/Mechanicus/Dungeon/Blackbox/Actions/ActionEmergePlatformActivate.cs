using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A platform comes up with the nodes it carries: it stands at its emerged position at once
    /// in the game, and its model rises there. isPlatformActive turns true when the platform is
    /// up, which the task waits for before going on.
    /// </summary>
    public class ActionEmergePlatformActivate : ActionItem<EmergePlatform>
    {
        /// <summary>
        /// World units a second.
        /// </summary>
        private const float EMERGE_SPEED = 1f;

        public bool isPlatformActive;

        public ActionEmergePlatformActivate(EmergePlatform platform) : base(platform)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            Apply(new GameEffectINodeChangePosition(item, item.data.Position));
        }

        public override void ManageSteps()
        {
            if (item == null || item.data == null)
            {
                isPlatformActive = true;
                return;
            }

            AppendStep(new StepGameObjectShow(item.gameObject));
            AppendStep(new StepINodeMove(item, new List<Vector3>() { item.data.Position }, EMERGE_SPEED));
            AppendStep(new StepCallMethod(() => isPlatformActive = true));
        }
    }
}
