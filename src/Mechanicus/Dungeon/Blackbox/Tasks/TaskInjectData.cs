/*
 * Setup tasks that apply restored data to an entity, one task per entity interface. The generic
 * base does nothing when its item is null and otherwise runs the subclass Setup. The caller can
 * therefore pass the result of an "as" cast and get a no-op when the entity lacks that interface.
 * Subclasses either append scene steps, add an action, or run further tasks whose choice depends
 * on the entity's current state, such as dead, awake or active.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public abstract class TaskInjectData<T> : TaskItem<T>, ITaskInjectData
	{
		protected TaskInjectData(T obj) : base(obj) { }

		public override IEnumerator Execute()
		{
			// A null item here means the entity did not implement T, so there is nothing to apply.
			if (item == null) yield break;
			yield return Setup();
		}

		protected abstract IEnumerator Setup();
	}

	public class TaskInjectDataINode : TaskInjectData<INode>
	{
		public TaskInjectDataINode(INode obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			// The node is teleported to its own Position and given the rotation held in its data,
			// so the scene object lines up with the values just restored.
			AppendStep(new StepINodeTeleport(item, item.Position));
			AppendStep(new StepINodeSetLocalRotation(item, item.Get().data.localEulerRotation));
			yield break;
		}
	}

	public class TaskInjectDataIAreaTrigger : TaskInjectData<IAreaTrigger>
	{
		public TaskInjectDataIAreaTrigger(IAreaTrigger obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			AppendStep(new StepGameObjectTeleport(item.GetGameObject(), item.Position));
			yield break;
		}
	}

	public class TaskInjectDataINodeSkillable : TaskInjectData<INodeSkillable>
	{
		public TaskInjectDataINodeSkillable(INodeSkillable obj) : base(obj) { }

		protected override IEnumerator Setup() { yield break; }
	}

	public class TaskInjectDataINodeControllable : TaskInjectData<INodeControllable>
	{
		public TaskInjectDataINodeControllable(INodeControllable obj) : base(obj) { }

		protected override IEnumerator Setup() { yield break; }
	}

	public class TaskInjectDataINodeDestroyable : TaskInjectData<INodeDestroyable>
	{
		public TaskInjectDataINodeDestroyable(INodeDestroyable obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			// A dead node gets the death animation plus both revivable-renderer dead steps; each
			// step receives whatever Get returns for its renderer type.
			if (SearchAllConstraints.Dead(item))
			{
				AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Hurt_Melee_Death, true));
				AppendStep(new StepNodeRendererNecronRevivableDead(item.Get().nodeRenderer.Get<NodeRendererNecronRevivable>()));
				AppendStep(new StepNodeRendererXenariteBossRevivableDead(item.Get().nodeRenderer.Get<NodeRendererXenariteBossRevivable>()));
				// A dead node that cannot be revived hides its health display and stops here. A
				// revivable dead node falls through to the health reveal and life update like a
				// living one.
				if (!item.IsReviveable())
				{
					AppendStep(new StepHUDINodeDestroyableHealthHide(item));
					yield break;
				}
			}

			// Health is revealed only for nodes that are noospherable and have already been in the
			// main noosphere.
			if (item is INodeNoospherable nodeNoospherable && nodeNoospherable.HasBeenInMainNoosphere)
				AppendStep(new StepHUDINodeDestroyableHealthReveal(item));

			yield return Execute(new TaskINodeDestroyableUpdateLife(item));
		}
	}

	public class TaskInjectDataINodeAwakable : TaskInjectData<INodeAwakable>
	{
		public TaskInjectDataINodeAwakable(INodeAwakable obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			// Either branch runs, so the restored awake state is applied whether it is on or off.
			if (SearchINodeAwakableConstraints.Awake(item)) yield return Execute(new TaskINodeAwakableActivate(item));
			else yield return Execute(new TaskINodeAwakableDeactivate(item));
		}
	}

	public class TaskInjectDataINodeInteractive : TaskInjectData<INodeInteractive>
	{
		public TaskInjectDataINodeInteractive(INodeInteractive obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			// As with awakening, both enabled and disabled states are pushed explicitly from the
			// restored data.
			if (SearchINodeInteractiveConstraints.IsActive(item)) yield return Execute(new TaskINodeInteractiveEnable(item));
			else yield return Execute(new TaskINodeInteractiveDisable(item));
		}
	}

	public class TaskInjectDataINodeTacticalPointCollectable : TaskInjectData<INodeTacticalPointCollectable>
	{
		public TaskInjectDataINodeTacticalPointCollectable(INodeTacticalPointCollectable obj) : base(obj) { }

		protected override IEnumerator Setup() { yield return Execute(new TaskINodeTacticalPointRefresh(item)); }
	}

	public class TaskInjectDataLivingMetal : TaskInjectData<LivingMetal>
	{
		public TaskInjectDataLivingMetal(LivingMetal obj) : base(obj) { }

		/// <summary>
		/// The stored height is applied through a raise action added directly, not through an
		/// appended step.
		/// </summary>
		protected override IEnumerator Setup() { AddAction(new ActionLivingMetalRaiseTo(item, item.data.height, 0f, null)); yield break; }
	}
}
