/*
 * Starts a servoskull move with sound and a follow change only. It starts the servoskull's
 * movement sound instance, plays a voice one-shot on its game object, then adds a step that stops
 * it from following. ManageGameEffects is empty and the base versions are not called.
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
    public class ActionNodeServoskullMoveBegan : ActionINodeSkillableMoveBegan
    {
        NodeServoskull servoskull;
        public ActionNodeServoskullMoveBegan(NodeServoskull servoskull) : base(servoskull)
        {
            this.servoskull = servoskull;
        }

        public override void ManageGameEffects()
        {
            
        }

        public override void ManageSteps()
        {
            // The instance started here through sfxMoveEvent is the same one
            // ActionNodeServoskullMoveEnded stops.
            AppendStep(new StepFmodEventInstanceStart(servoskull.sfxMoveEvent, 0));
            AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Servoskull_fight/M_sfx_Servoskull_Start_Deplacement_Voix", item.Get().gameObject, 0));
            AppendStep(new StepNodeServoskullStopFollow(servoskull));
        }
    }
}
