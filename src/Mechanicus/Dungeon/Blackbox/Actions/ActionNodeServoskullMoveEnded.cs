/*
 * Ends a servoskull move by stopping the movement sound instance that
 * ActionNodeServoskullMoveBegan started. Both overrides replace the base versions without calling
 * them.
 */
using UnityEngine;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.GameEffects;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeServoskullMoveEnded : ActionINodeSkillableMoveEnded
    {
        NodeServoskull nodeServoskull;
        public ActionNodeServoskullMoveEnded(NodeServoskull nodeServoskull) : base(nodeServoskull)
        {
            this.nodeServoskull = nodeServoskull;
        }

        public override void ManageGameEffects()
        {
            
        }

        public override void ManageSteps()
        {
            // Stopping relies on sfxMoveEvent still holding the instance started when the move
            // began.
            AppendStep(new StepFmodEventInstanceStop(nodeServoskull.sfxMoveEvent, 1.5f));
        }
    }
}
