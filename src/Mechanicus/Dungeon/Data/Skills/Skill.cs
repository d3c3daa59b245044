using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Skill asset: the list of behaviours every skill instance built from it copies.
	/// </summary>
	[CreateAssetMenu(menuName = "Skill")]
	public class Skill : SerializedScriptableObject
	{
		[SerializeField]
		private List<ISkillBehaviour> behaviours = new List<ISkillBehaviour>();

		/// <summary>
		/// The asset's own behaviours in list order; instances copy them rather than use them.
		/// </summary>
		public IEnumerable<ISkillBehaviour> GetBehaviours()
		{
			if (behaviours == null)
			{
				yield break;
			}

			foreach (ISkillBehaviour behaviour in behaviours)
			{
				if (behaviour != null)
				{
					yield return behaviour;
				}
			}
		}

		[CanBeNull]
		public T Get<T>() where T : class, ISkillBehaviour
		{
			return Get(typeof(T)) as T;
		}

		/// <summary>
		/// The first behaviour that is the given type or derives from it; null if none matches.
		/// </summary>
		[CanBeNull]
		public ISkillBehaviour Get([NotNull] Type type)
		{
			foreach (ISkillBehaviour behaviour in GetBehaviours())
			{
				if (type.IsInstanceOfType(behaviour))
				{
					return behaviour;
				}
			}

			return null;
		}
	}
}
