/*
 * Plays out a hit on a scarab swarm node. It queues the hurt-start actions, runs the optional hit
 * callback, then walks the swarm's scarab models from the highest index down. For each scarab it
 * queues either a hurt animation or, when the remaining health no longer covers that scarab, a
 * death variant with a ragdoll push and sounds. Damage, the scarab kill task and the inherited
 * Kill then run in that order. The isInRagdoll flag is shared across the loop: once one scarab
 * goes into ragdoll, later scarabs get no animation step and the hurt-end action is not queued.
 */
using System;
using System.Collections;
using ZenveVik.Engine3D;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Utils;
using UnityEngine;

namespace Mechanicus.Dungeon
{
	namespace Blackbox
	{
		namespace Tasks
		{
			public class TaskINodeSkillableHitNodeScarabs : TaskINodeSkillableHit
			{
				/// <summary>
				/// Set from the hit target in the constructor, and null when that target is not a
				/// NodeScarabs; the factory only builds this task for scarab targets.
				/// </summary>
				private NodeScarabs scarabs;

				public TaskINodeSkillableHitNodeScarabs(INode node, INodePlayer killer, IHitInfo hitInfo, ISkill skill, NodeConfig.EVENT eventNameHitStart, Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback, NodeConfig.EVENT eventNameHitEnd)
					: base(node, killer, hitInfo, skill, eventNameHitStart, hitCallback, eventNameHitEnd)
				{
					scarabs = hitInfo.GetInfo().GetTarget() as NodeScarabs;
				}

				protected override IEnumerator Hurt()
				{
					bool isInRagdoll = false;
					AddAction(new ActionINodeDestroyableHurtInit(scarabs, hitInfo));
					AddAction(new ActionINodeDestroyableHurtBegin(scarabs, hitInfo, eventNameHitStart));
					if (hitCallback != null)
					{
						yield return hitCallback(scarabs, GetParam<TimelineConfig.LAYER>(BlackboxConfig.PARAMS.STEP_LAYER));
					}
					// Counting down means the highest-index scarabs are tested first against the
					// health threshold below.
					for (int scarabNumber = scarabs.GetScarabsCount() - 1; scarabNumber >= 0; scarabNumber--)
					{
						NodeConfig.TRIGGER trigger;
						if (skill != null && skill.Get<SkillBehaviourType>().Is(SkillBehaviourType.TYPE.ATTACK_RANGE))
						{
							trigger = NodeConfig.TRIGGER.Hurt_Range;
						}
						else
						{
							trigger = NodeConfig.TRIGGER.Hurt_Melee;
						}
						// Scarab n counts as dead when n times the per-scarab health is at least
						// the current health. Example: with scarabHealth 10 and health 25, indices
						// 3 and up die (30 >= 25), while 0, 1 and 2 survive (20 < 25). Index 0
						// only dies here when health is 0 or below.
						if ((float)scarabNumber * scarabs.data.scarabHealth >= scarabs.data.life.Get(EntityLife.TYPE.HEALTH))
						{
							if (trigger == NodeConfig.TRIGGER.Hurt_Melee)
							{
								trigger = NodeConfig.TRIGGER.Hurt_Melee_Death;
							}
							else
							{
								trigger = NodeConfig.TRIGGER.Hurt_Range_Death;
							}
							NodeRenderer3DModel componentInChildren = scarabs.GetScarabModel(scarabNumber).GetComponentInChildren<NodeRenderer3DModel>();
							INodeDestroyable target = hitInfo.GetInfo().GetTarget();
							// Ragdoll needs a renderer on the scarab model, a target and ragdoll
							// support. Without them, the death trigger is used by the animation
							// step below.
							if ((bool)componentInChildren && target != null && componentInChildren.HasRagdoll())
							{
								AppendStep(new StepNodeRenderer3DModelRagdollActivate(componentInChildren));
								TargetDestroyableInfo info = hitInfo.GetInfo();
								// The push ray starts one unit above the source's centre. With no
								// source, it starts three units in front of the target's centre
								// and one unit up.
								Vector3 position = ((info.Source == null) ? (target.GetCenterPosition() + target.Get().transform.forward * 3f + Vector3.up * 1f) : (info.Source.GetCenterPosition() + Vector3.up * 1f));
								Ray ray = new Ray(position, info.GetTargetPoint());
								RagdollConfig ragdollConfig = ZenveVik.AssetLibrary.AssetLibrary.Get<DungeonLibrary>().ragdollConfig;
								if (ragdollConfig.useExplosion)
								{
									AppendStep(new StepNodeRenderer3DModelRagdollRayExplosion(componentInChildren, ray, ragdollConfig.pushStrength));
								}
								else
								{
									AppendStep(new StepNodeRenderer3DModelRagdollRayPush(componentInChildren, ray, ragdollConfig.pushStrength));
								}
								if (trigger == NodeConfig.TRIGGER.Hurt_Melee)
								{
									AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SCARABS/M_Anim_Scarabs_Hurt_Melee_Death", componentInChildren.gameObject));
								}
								else
								{
									AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SCARABS/M_Anim_Scarabs_DeathShot", componentInChildren.gameObject));
								}
								AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SCARABS/M_Anim_Scarabs_IMPACTauSOL", componentInChildren.gameObject));
								isInRagdoll = true;
							}
						}
						// Once any earlier scarab has gone into ragdoll this flag stays true, so
						// the remaining lower-index scarabs get no hurt animation.
						if (!isInRagdoll)
						{
							AppendStep(new StepNodeScarabsAnimateState(scarabs, trigger, true, scarabs.GetScarabModel(scarabNumber)));
						}
					}
					if (!isInRagdoll)
					{
						AddAction(new ActionINodeDestroyableHurtEnd(hitInfo.GetInfo().GetTarget(), item, eventNameHitEnd, NodeConfig.TRIGGER.Hurt_End));
					}
					// Damage runs only after every animation step is queued. The scarab kill task
					// and then the inherited Kill follow, in that order.
					yield return Execute(new TaskINodeDestroyableDamage(hitInfo.GetInfo().GetTarget(), hitInfo, skill));
					yield return Execute(new TaskNodeScarabsKill(hitInfo.GetInfo().GetTarget() as NodeScarabs, hitInfo));
					yield return Kill();
				}
			}
		}
	}
}
