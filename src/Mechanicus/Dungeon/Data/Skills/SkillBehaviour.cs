/*
 * Skill behaviours keep a reference to the skill they belong to, and a container holds a skill's
 * behaviours and finds them by runtime type. Both the fresh-start and the load paths store the
 * skill before running the subclass's Initialize. DidLoad is a separate hook reached only through
 * the interface. The container drops null entries, returns the earliest-added match on lookup, and
 * enumerates in reverse list order.
 */
using BehaviorDesigner.Runtime;
using InspectorAttributes;
using JetBrains.Annotations;
using Mechanicus.Data;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	[NodeStyle]
	public abstract class SkillBehaviour: ISkillBehaviour
	{
		[CanBeNull]
		protected ISkill skill;

		protected abstract void Initialize();

		protected virtual void DidLoad()
		{
		}

		ISkill ISkillBehaviour.GetSkill()
		{
			return skill;
		}

		void ISkillBehaviour.Initialize(ISkill skill)
		{
			this.skill = skill;
			Initialize();
		}

		/// <summary>
		/// Same steps as the Initialize path, so a subclass's Initialize must also work for a skill
		/// being loaded.
		/// </summary>
		void ISkillBehaviour.Load(ISkill skill)
		{
			this.skill = skill;
			Initialize();
		}

		void ISkillBehaviour.DidLoad()
		{
			DidLoad();
		}
	}

	public class SkillBehaviourContainer
	{
		[SerializeField]
		private List<ISkillBehaviour> behaviours = new List<ISkillBehaviour>();

		public void Add(ISkillBehaviour behaviour)
		{
			if (behaviour == null) return;
			behaviours.Add(behaviour);
		}

		[CanBeNull]
		public T Get<T>() where T: class, ISkillBehaviour
		{
			return Get(typeof(T)) as T;
		}

		[CanBeNull]
		public ISkillBehaviour Get([NotNull] Type type)
		{
			// The earliest-added match wins, so asking for a base type returns the first behaviour
			// that derives from it.
			foreach (var behaviour in behaviours)
				if (type.IsInstanceOfType(behaviour))
					return behaviour;
			return null;
		}

		
		public IEnumerable<ISkillBehaviour> Gets()
		{
			for (int i = behaviours.Count - 1; i >= 0; i--)
				yield return behaviours[i];
		}
	}

}
