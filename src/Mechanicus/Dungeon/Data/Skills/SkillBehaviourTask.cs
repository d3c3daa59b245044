using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Sirenix.Serialization;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// The tasks that run the skill: an optional prepare task (aiming, choosing a target) and the
	/// execute task. The asset holds one unbound task of each; every request gives a new copy bound
	/// to the skill and its owner, so a task can be asked for just to query it.
	/// </summary>
	public class SkillBehaviourTask : SkillBehaviour
	{
		[SerializeField]
		private ITaskNodeSkillable taskPrepare;

		[SerializeField]
		private ITaskNodeSkillable taskExecute;

		/// <summary>
		/// Canticles the execute task lets the player choose from.
		/// </summary>
		[SerializeField]
		private List<Canticle> canticles = new List<Canticle>();

		public SkillBehaviourTask()
		{
		}

		/// <summary>
		/// The skill is used through a prepare task first.
		/// </summary>
		public bool IsPreparable()
		{
			return taskPrepare != null;
		}

		/// <summary>
		/// The skill runs its execute task at once, with nothing to prepare.
		/// </summary>
		public bool IsExecutable()
		{
			return taskPrepare == null && taskExecute != null;
		}

		/// <summary>
		/// The execute task is an attack.
		/// </summary>
		public bool IsAttackExecutable()
		{
			return taskExecute is ITaskNodeSkillableSkillAttack;
		}

		/// <summary>
		/// A new prepare task bound to the skill and its owner; null when the skill has none.
		/// </summary>
		[CanBeNull]
		public ITaskNodeSkillable GetTaskPrepare()
		{
			return CreateTask(taskPrepare);
		}

		/// <summary>
		/// A new execute task bound to the skill and its owner, with the skill's canticles when it
		/// lets the player choose one; null when the skill has none.
		/// </summary>
		[CanBeNull]
		public ITaskNodeSkillable GetTaskExecute()
		{
			ITaskNodeSkillable task = CreateTask(taskExecute);
			TaskINodeSkillableSkillCanticleSelectExecute canticleSelect = task as TaskINodeSkillableSkillCanticleSelectExecute;
			if (canticleSelect != null)
			{
				canticleSelect.SetCanticles(GetAllCanticles());
			}

			return task;
		}

		/// <summary>
		/// The new execute task as an attack; null when the execute task is no attack.
		/// </summary>
		[CanBeNull]
		public ITaskNodeSkillableSkillAttack GetTaskAttackExecute()
		{
			if (!IsAttackExecutable())
			{
				return null;
			}

			return GetTaskExecute() as ITaskNodeSkillableSkillAttack;
		}

		/// <summary>
		/// A copy of the canticle list (never null).
		/// </summary>
		public List<Canticle> GetAllCanticles()
		{
			List<Canticle> result = new List<Canticle>();
			if (canticles == null)
			{
				return result;
			}

			foreach (Canticle canticle in canticles)
			{
				if (canticle != null)
				{
					result.Add(canticle);
				}
			}

			return result;
		}

		/// <summary>
		/// A deep copy of the asset's task, bound to the skill and its owner.
		/// </summary>
		private ITaskNodeSkillable CreateTask(ITaskNodeSkillable prototype)
		{
			if (prototype == null)
			{
				return null;
			}

			ITaskNodeSkillable task = SerializationUtility.CreateCopy(prototype) as ITaskNodeSkillable;
			if (task == null)
			{
				task = (ITaskNodeSkillable)Activator.CreateInstance(prototype.GetType(), true);
			}

			task.Setup(skill != null ? skill.GetNodeSkillable() : null, skill);
			return task;
		}

		protected override void Initialize()
		{
			if (canticles == null)
			{
				canticles = new List<Canticle>();
			}
		}
	}
}
