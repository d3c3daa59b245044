/*
 * Moves the unit to a stored destination in one jump: the game position changes at once through a
 * position-change effect, while the queued steps only show the flight. SetDestination, called
 * directly or by the three-argument constructor, must run before Execute; otherwise Execute
 * returns at once. The base execute runs first, followed by the camera, facing and move-began
 * action, the take-off effect, the arc move and move-ended action, then the landing effect and the
 * shake.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// The praetorian flies with its jump pack to the destination: it takes off, goes over the
    /// board along an arc, and lands there, shaking the ground around it.
    /// </summary>
    public class TaskSkillPraetorianJumpExecute : TaskINodeSkillableSkillExecute, ITaskINodeSkillableTeleport
    {
        /// <summary>
        /// Height of the top of the arc above the higher end of the jump.
        /// </summary>
        private const float JUMP_HEIGHT = 3f;

        /// <summary>
        /// Fallback speed when the unit has no attributes or a movement speed of zero or less.
        /// </summary>
        private const float DEFAULT_SPEED = 8f;

        private Vector3 destination;

        /// <summary>
        /// Tells "no destination set" apart from a real destination at Vector3.zero, which the
        /// default value of destination alone could not show.
        /// </summary>
        private bool hasDestination;

        public TaskSkillPraetorianJumpExecute()
        {
        }

        public TaskSkillPraetorianJumpExecute(INodeSkillable nodeSkillable, ISkill skill, Vector3 destination) : base(nodeSkillable, skill)
        {
            SetDestination(destination);
        }

        public void SetDestination(Vector3 destination)
        {
            this.destination = destination;
            hasDestination = true;
        }

        public override IEnumerator Execute()
        {
            // Without a destination nothing runs, not even the base execute.
            if (!hasDestination)
            {
                yield break;
            }

            yield return base.Execute();

            // Read before Apply moves the unit, so start is still the take-off point.
            Vector3 start = item.Position;
            VFXLibrary library = AssetLibrary.Get<VFXLibrary>();

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, (start + destination) * 0.5f));
            AppendStep(new StepINodeLookAt(item, destination, 360f, Ease.InSine));
            AddAction(new ActionINodeSkillableMoveBeganFactory(item));

            if (library != null && library.jetpackJumpStart != null)
            {
                AppendStep(new StepVFXPlay<VFX>(library.jetpackJumpStart, start));
            }

            // The game position is the landing place at once; the steps only show the flight.
            Apply(new GameEffectINodeChangePosition(item, destination));

            // Example: start (0,0,0) and destination (4,1,0) give a midpoint of (2,0.5,0); y
            // becomes max(0,1)+3 = 4, so top is (2,4,0).
            Vector3 top = (start + destination) * 0.5f;
            top.y = Mathf.Max(start.y, destination.y) + JUMP_HEIGHT;
            float speed = item.GetAttributes() != null ? item.GetAttributes().GetValue<AttributeMovementSpeed>() : 0f;
            if (speed <= 0f)
            {
                speed = DEFAULT_SPEED;
            }

            // The path passes through top and then the destination at twice the movement speed; a
            // speed of 0 falls back to 8 and moves at 16.
            AppendStep(new StepINodeMove(item, new List<Vector3> { top, destination }, speed * 2f));
            AddAction(new ActionINodeSkillableMoveEndedFactory(item));

            if (library != null && library.jetpackAOE != null)
            {
                AppendStep(new StepVFXPlay<VFX>(library.jetpackAOE, destination));
            }

            AppendStep(new StepCameraShake(BattleManager.engine3D.containerCamera, 0.3f));
            // Holds the task until every queued step has played.
            yield return WaitUntilTimelineEmpty.Default;
        }

        protected override string AddToStringInfo()
        {
            return "destination: " + destination;
        }
    }
}
