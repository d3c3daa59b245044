/*
 * Lets the player aim a line-shaped skill attack with the mouse cursor or the gamepad virtual
 * position, and previews every destroyable node the line passes through before the attack is
 * committed. Activate switches the sub game context and subscribes the input handlers. Each
 * pointer update calls DrawRay, which uses GetTargets to sphere-cast two parallel rays, keep
 * whichever reaches farther, rebuild searchTargetInfos and queue the HUD select, unselect and
 * damage-preview steps. A submit or left click checks the collected targets and starts Attack,
 * which passes them and the line's end point to the skill's execute task. Deactivate removes the
 * same handlers and hides the HUD, and subclasses set the line width.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using I2.Loc;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Initialize must run before the first aim update, because DrawRay reads the damage type and
    /// value that it caches.
    /// </summary>
    public abstract class TaskSkillAttackLineThroughtTargetsPrepare : TaskSkillAttackPrepare, ITaskInitializable
    {
        protected TaskSkillAttackLineThroughtTargetsPrepare()
        {
        }

        protected TaskSkillAttackLineThroughtTargetsPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(
            nodeSkillable, skill)
        {
        }

        /// <summary>
        /// End point of the aimed line, set by GetTargets to where the chosen cast stops and passed
        /// to the execute task by Attack.
        /// </summary>
        private Vector3 destination;
        /// <summary>
        /// Cached in Initialize; NONE turns off the damage preview in DrawRay.
        /// </summary>
        private DamageConstant.DAMAGE_TYPE damageType;

        /// <summary>
        /// Cached in Initialize; a null value also turns off the damage preview.
        /// </summary>
        private SkillBehaviourTargetInfoValue targetDamageValue;

        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        private Data.Skills.SkillBehaviourTarget GetBTarget()
        {
            return skill.Get<Data.Skills.SkillBehaviourTarget>();
        }

        /// <summary>
        /// Targets currently under the line, in cast distance order, rebuilt on every aim update
        /// and read by HideTargets and Attack.
        /// </summary>
        protected List<TargetDestroyableInfo> searchTargetInfos = new List<TargetDestroyableInfo>();

        /// <summary>
        /// Used as the sphere-cast radius, so it sets how wide the line is when it collects targets
        /// and obstacles.
        /// </summary>
        protected abstract float GetLineWidth();

        IEnumerator ITaskInitializable.Initialize()
        {
            damageType = skill.GetDamageType();
            targetDamageValue = skill.GetFirstTargetValue();
            HideUi();
            yield break;
        }

        public override void Activate()
        {
            base.Activate();
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillAttackLineThroughtTargets>.Instance,
                GameContextSystem.INDEX.SUB1));

            // Snapping is turned off so the virtual position moves freely while aiming; Deactivate
            // turns it back on.
            InputInterpreterGamepadCamera.SetSnapping(false);
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnVirtualPositionUpdate +=
                OnLeftStickMoving;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit +=
                OnLeftClickUpAsButton;
            InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnCursorMoving += OnCursorMoving;
            InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnLeftClickUpAsButton +=
                OnLeftClickUpAsButton;

            // Resets the virtual position and draws once straight away, so a line and its targets
            // show before any input arrives.
            InputInterpreterGamepadCamera.ResetVirtualPosition();
            OnLeftStickMoving(InputInterpreterGamepadCamera.GetVirtualPosition());
        }

        public override void Deactivate()
        {
            base.Deactivate();
            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            // Every subscription made in Activate is removed here; a handler left attached would
            // keep redrawing the line after this task ends.
            InputInterpreterGamepadCamera.SetSnapping(true);
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnVirtualPositionUpdate -=
                OnLeftStickMoving;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -=
                OnLeftClickUpAsButton;
            InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnCursorMoving -= OnCursorMoving;
            InputManager.Get<InputContextControlSkill, InputInterpreterMouse>().OnLeftClickUpAsButton -=
                OnLeftClickUpAsButton;
            HideUi();
        }

        private void TriggerInput()
        {
            AppendStep(new StepInputInterpreterTriggerOnHovered<InputContextControlSkill, InputInterpreterINodeDestroyable>());
        }

        private void HideUi()
        {
            AppendStep(new StepHUDINodeUnAimTarget(item));

            HideTargets();
        }

        private void HideTargets()
        {
            foreach (var info in searchTargetInfos)
            {
                AppendStep(new StepHUDINodeUnSelect(info.GetTarget()));
                AppendStep(new StepHUDINodeTextInfoForceHide(info.GetTarget()));
            }
        }

        private void OnCursorMoving(Vector2 cursorScreenPos)
        {
            Vector3 point =
                BattleManager.engine3D.containerCamera.ScreenToWorldPointFloor(cursorScreenPos, true);
            // The floor point is raised by one unit so the upper cast runs above the ground;
            // OnLeftStickMoving applies the same lift.
            point.y += 1f;
            DrawRay(point);
        }

        private void OnLeftStickMoving(Vector3 p)
        {
            Vector3 point = p;
            point.y += 1f;
            DrawRay(point);
        }

        public List<TargetDestroyableInfo> GetTargetInfos()
        {
            return searchTargetInfos;
        }

        public void GetTargets(Vector3 targetPosition, out Vector3 startPosition, out HashSet<INodeDestroyable> hideTargets)
        {
            // Offset from the node's transform to its default search point, or else to the first
            // of its search points; it stays zero if the node has neither.
            Vector3 toStartPoint = Vector3.zero;
            if (item.GetDefaultSearchPoint() != null)
            {
                toStartPoint = item.GetDefaultSearchPoint().position - item.Get().transform.position;
            }
            else
            {
                foreach (var pos in item.GetSearchPoints())
                {
                    toStartPoint = pos.position - item.Get().transform.position;
                    break;
                }
            }

            startPosition = item.GetCenterPosition() + toStartPoint;
            destination = targetPosition;
            // A second line, 0.5 lower at both ends, is cast alongside the upper one, and the one
            // that reaches farther before being stopped is used.
            Vector3 lowStart = startPosition;
            lowStart.y -= 0.5f;
            Vector3 lowDestination = destination;
            lowDestination.y -= 0.5f;
            var ray = new Ray(startPosition, destination - startPosition);
            var lowRay = new Ray(lowStart, lowDestination - lowStart);
            // The cast length is the maximum of the skill's area range, and only the four obstacle
            // layers are tested.
            var hits = Physics.SphereCastAll(ray,
                GetLineWidth(),
                GetBTarget().GetDefaultInfo().GetAreaRange().GetRange().Max, LayerMask.GetMask(
                    EngineConfig.ENVIRONMENT.Obstacle1.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle2.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle3.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle4.ToString()));

            // Layers at or above the researcher's FOV level; a non-destroyable hit in one of these
            // layers stops the line, and a mask of zero means nothing stops it.
            int layerMask = Engine3DLayer.GetLayersMaskSuperiorOrEqual(((ITargetResearcher) GetBTarget()
                .GetDefaultInfo()).GetFovLevel());

            var hits2 = Physics.SphereCastAll(lowRay,
                GetLineWidth(),
                GetBTarget().GetDefaultInfo().GetAreaRange().GetRange().Max, LayerMask.GetMask(
                    EngineConfig.ENVIRONMENT.Obstacle1.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle2.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle3.ToString(),
                    EngineConfig.ENVIRONMENT.Obstacle4.ToString()));

            // SphereCastAll gives no ordering, so the hits are sorted by distance and the first
            // blocking hit ends each later scan.
            hits = hits.OrderBy(h => h.distance).ToArray();
            hits2 = hits2.OrderBy(h => h.distance).ToArray();

            var lastPoint = GetLastPoint(ray, hits, layerMask);
            var lastPoint2 = GetLastPoint(lowRay, hits2, layerMask);

            // The longer unblocked line wins, and a tie goes to the lower one. For example, if the
            // upper line is stopped at 3 and the lower line reaches the full range of 8, the lower
            // line's hits and end point are used.
            var d2 = Vector3.Distance(startPosition, lastPoint);
            var d1 = Vector3.Distance(lowStart, lastPoint2);
            var hitsx = new List<RaycastHit>();
            if (d2 > d1)
            {
                hitsx.AddRange(hits);
                destination = lastPoint;
            }
            else
            {
                hitsx.AddRange(hits2);
                destination = lastPoint2;
            }

            hits = hitsx.OrderBy(h => h.distance).ToArray();

            // Starts with every target from the previous update; each one found again is removed,
            // so what remains are the nodes that left the line and must be unselected.
            hideTargets = new HashSet<INodeDestroyable>();
            foreach (var info in searchTargetInfos)
            {
                hideTargets.Add(info.GetTarget());
            }

            searchTargetInfos.Clear();
            foreach (var hit in hits)
            {
                // A hit with no NodeRenderer3DCollider, or one whose node is not destroyable,
                // counts as an obstacle: it is skipped when the mask is zero, and otherwise the
                // scan stops at the first one whose layer is in the mask.
                var hitCollider = hit.transform.GetComponent<NodeRenderer3DCollider>();
                if (hitCollider == null)
                {
                    if (layerMask == 0)
                    {
                        continue;
                    }

                    // Turns the collider's layer index into a one-bit mask by way of its name, so
                    // it can be tested against layerMask.
                    int dic = LayerMask.GetMask(LayerMask.LayerToName(hit.collider.gameObject.layer));
                    if ((layerMask & dic) != 0)
                    {
                        break;
                    }
                }
                else
                {
                    var destroyable = hitCollider.GetNodeRenderer().GetComponent<INodeDestroyable>();
                    if (destroyable == null)
                    {
                        if (layerMask == 0)
                        {
                            continue;
                        }

                        int mask = LayerMask.GetMask(LayerMask.LayerToName(hit.collider.gameObject.layer));
                        if ((layerMask & mask) != 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Reference comparison, so the caster's own colliders never become a
                        // target.
                        if ((object) destroyable == (object) item)
                        {
                            continue;
                        }

                        var b = false;
                        // A node can be hit through more than one collider, so each node is added
                        // only once, at its nearest hit.
                        foreach (var searchTargetInfo in searchTargetInfos)
                        {
                            if (searchTargetInfo.GetTarget() == destroyable)
                            {
                                b = true;
                                break;
                            }
                        }

                        if (b)
                        {
                            continue;
                        }

                        // Stores the hit point as an offset from the target's center.
                        var targetInfo = new TargetDestroyableInfo(item, item.GridNode,
                            destroyable, new List<Vector3> {hit.point - destroyable.GetCenterPosition()});
                        targetInfo.SetResearcher(GetBTarget().GetDefaultInfo());
                        searchTargetInfos.Add(targetInfo);

                        hideTargets.RemoveWhere((hidden) => hidden == targetInfo.GetTarget());
                    }
                }
            }
        }

        private void DrawRay(Vector3 targetPosition)
        {
            // GetTargets replaces searchTargetInfos and destination, so the HUD steps below always
            // match the latest aim.
            GetTargets(targetPosition, out var startPosition, out var hideTargets);

            foreach (var info in hideTargets)
            {
                AppendStep(new StepHUDINodeUnSelect(info));
                AppendStep(new StepHUDINodeTextInfoForceHide(info));
            }

            foreach (var info in searchTargetInfos)
            {
                AppendStep(new StepHUDINodeSelect(info.GetTarget()));
                if (targetDamageValue != null && damageType != DamageConstant.DAMAGE_TYPE.NONE)
                {
                    var damages = info.GetTarget().GetPredictedDamages(damageType, targetDamageValue);
                    var step = new StepHUDINodeTextInfoShow(info.GetTarget())
                        .SetLineDamage(info.GetTarget().GetPredictedDamagesText(damages), damageType)
                        .SetDead(info.GetTarget().GetPredictedDeath(damages))
                        .SetFriendlyFire(item.GetPlayer().Faction.Compare(info.GetTarget().GetPlayer().Faction) ==
                                         Faction.RELATION_TYPE.SAME);
                    if (item.IsIgnoringArmor(skill, damageType))
                    {
                        step.SetLine(ScriptLocalization.HUD.IgnoreArmor, Color.white);
                    }

                    if (item.GetBreakingArmor(skill, out var left, out var right))
                    {
                        step.SetLine(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Break_Armors, left, right), Color.white);
                    }

                    AppendStep(step);
                }
            }

            // Queued last, so the aim line is drawn from the offset start position to the end
            // point that was clipped by obstacles.
            AppendStep(new StepHUDINodeAimTarget(item, startPosition, destination));
        }

        /// <summary>
        /// Returns the point at maximum range along the ray, or the point of the first blocking hit
        /// under the same rules as GetTargets; destroyable nodes never block here.
        /// </summary>
        private Vector3 GetLastPoint(Ray ray, RaycastHit[] hits, int layerMask)
        {
            Vector3 lastPoint = ray.GetPoint(GetBTarget().GetDefaultInfo().GetAreaRange().GetRange().Max);
            foreach (var hit in hits)
            {
                var hitCollider = hit.transform.GetComponent<NodeRenderer3DCollider>();
                if (hitCollider == null)
                {
                    if (layerMask == 0)
                    {
                        continue;
                    }

                    int dic = LayerMask.GetMask(LayerMask.LayerToName(hit.collider.gameObject.layer));
                    if ((layerMask & dic) != 0)
                    {
                        lastPoint = hit.point;
                        break;
                    }
                }
                else
                {
                    var destroyable = hitCollider.GetNodeRenderer().GetComponent<INodeDestroyable>();
                    if (destroyable == null)
                    {
                        if (layerMask == 0)
                        {
                            continue;
                        }

                        int mask = LayerMask.GetMask(LayerMask.LayerToName(hit.collider.gameObject.layer));
                        if ((layerMask & mask) != 0)
                        {
                            lastPoint = hit.point;
                            break;
                        }
                    }
                }
            }

            return lastPoint;
        }

        private void OnLeftClickUpAsButton()
        {
            // Confirming with no targets under the line only queues an error step.
            if (searchTargetInfos.Count == 0)
            {
                AddStepError();
            }
            else
            {
                if (!skill.GetBehaviourTask().IsAttackExecutable())
                {
                    AddStepError();
                    return;
                }

                if (searchTargetInfos == null)
                {
                    TriggerInput();
                    AddStepError();
                    return;
                }

                FmodExtensions.SafePlayOneShotAttached(Camera.main.gameObject, "event:/UI/M_UI_EnemySelection");
                // Attack runs as a blackbox routine using the target list and destination from the
                // last aim update.
                StartBlackboxRoutine(Attack());
            }
        }

        protected virtual IEnumerator Attack()
        {
            var task = skill.GetBehaviourTask().GetTaskAttackExecute();

            foreach (var target in searchTargetInfos)
            {
                task.AddTargetInfo(target);
            }

            // Passes the destination from the last GetTargets call, so the attack ends where the
            // drawn line ended.
            var taskExecute = task as TaskSkillAttackLineThroughtTargetsExecute;
            taskExecute.SetDestination(destination);
            // The attack task is executed first and the skill end task after it, so the skill
            // closes only once the attack has finished.
            yield return Execute((ITask) task);
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }
    }
}
