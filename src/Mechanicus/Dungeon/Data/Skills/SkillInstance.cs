using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Runtime skill built from a Skill asset: it owns copies of the asset's behaviours (shared
	/// between cached instances of the same asset), its use data, its usability checks and its own
	/// attributes, which start from the asset's attributable behaviour and take the modifiers
	/// added at run time.
	/// </summary>
	public class SkillInstance : ISkill
	{
		[SerializeField]
		[ShowInInspector]
		private Skill refSkill;

		[SerializeField]
		private bool useCache;

		[SerializeField]
		private SkillBehaviourContainer behaviours;

		[ShowInInspector]
		[HideInEditorMode]
		[SerializeField]
		private SkillData data;

		[SerializeField]
		private AttributeModifierContainer attributes;

		[SerializeField]
		private IEquipment equipment;

		[NonSerialized]
		private ISkillable skillable;

		[NonSerialized]
		private ISkillInfo info;

		/// <summary>
		/// Answered by GetBehaviourTask for a skill whose asset has no task behaviour, so callers
		/// always get an object that reports nothing to prepare or execute.
		/// </summary>
		[NonSerialized]
		private SkillBehaviourTask emptyTask;

		public SkillInstance(Skill skill, bool useCache = false)
		{
			refSkill = skill;
			this.useCache = useCache;
			data = new SkillData();
			info = new SkillInfoDefault();
			attributes = CreateAttributes(skill, null);
			SetupBehaviours();
			BindAll(false);
		}

		[ShowInInspector]
		public string ShowHashCode { get { return GetHashCode().ToString(); } }

		/// <summary>
		/// Replaces the behaviour container with fresh copies of the asset's behaviours.
		/// </summary>
		private void SetupBehaviours()
		{
			behaviours = new SkillBehaviourContainer();
			if (refSkill == null)
			{
				return;
			}

			foreach (ISkillBehaviour skillBehaviour in refSkill.GetBehaviours())
			{
				AddBehaviour(skillBehaviour);
			}
		}

		private void AddBehaviour(ISkillBehaviour skillBehaviour)
		{
			if (skillBehaviour == null)
			{
				return;
			}

			// With the cache on, every cached instance of the same Skill shares one behaviour
			// object per exact type; it is bound to the instance that initialized it last.
			if (useCache)
			{
				List<ISkillBehaviour> cachedBehaviours;
				if (!cachedSkillBehaviours.TryGetValue(refSkill, out cachedBehaviours))
				{
					cachedBehaviours = new List<ISkillBehaviour>();
					cachedSkillBehaviours.Add(refSkill, cachedBehaviours);
				}

				ISkillBehaviour typedCachedBehaviour = null;
				foreach (ISkillBehaviour item in cachedBehaviours)
				{
					if (item.GetType() == skillBehaviour.GetType())
					{
						typedCachedBehaviour = item;
						break;
					}
				}

				if (typedCachedBehaviour == null)
				{
					typedCachedBehaviour = CopyBehaviour(skillBehaviour);
					cachedBehaviours.Add(typedCachedBehaviour);
				}

				behaviours.Add(typedCachedBehaviour);
				return;
			}

			behaviours.Add(CopyBehaviour(skillBehaviour));
		}

		/// <summary>
		/// Deep copy, so the asset's own behaviour is never changed at run time.
		/// </summary>
		private static ISkillBehaviour CopyBehaviour(ISkillBehaviour skillBehaviour)
		{
			ISkillBehaviour copy = SerializationUtility.CreateCopy(skillBehaviour) as ISkillBehaviour;
			return copy ?? skillBehaviour;
		}

		/// <summary>
		/// The base attributes of the asset's attributable behaviour, each copied, plus the given
		/// modifiers.
		/// </summary>
		private static AttributeModifierContainer CreateAttributes(Skill skill, IEnumerable<Attribute> modifiers)
		{
			AttributeModifierContainer container = new AttributeModifierContainer();
			SkillBehaviourAttributable attributable = skill != null ? skill.Get<SkillBehaviourAttributable>() : null;
			if (attributable != null && attributable.GetAttributes() != null)
			{
				foreach (Attribute attribute in attributable.GetAttributes().GetAll())
				{
					if (attribute != null)
					{
						container.Add((Attribute)attribute.Clone());
					}
				}
			}

			container.AddModifiers(modifiers);
			container.CacheData();
			return container;
		}

		/// <summary>
		/// Binds the use data, the checks and every behaviour to this skill; a load keeps the saved
		/// use data.
		/// </summary>
		private void BindAll(bool isLoading)
		{
			if (data == null)
			{
				data = new SkillData();
			}

			if (info == null)
			{
				info = new SkillInfoDefault();
			}

			if (attributes == null)
			{
				attributes = CreateAttributes(refSkill, null);
			}

			if (behaviours == null)
			{
				SetupBehaviours();
			}

			if (isLoading)
			{
				data.Load(this);
			}
			else
			{
				data.Initialize(this);
			}

			info.SetSkill(this);

			foreach (ISkillBehaviour behaviour in GetBehaviourList())
			{
				if (isLoading)
				{
					behaviour.Load(this);
				}
				else
				{
					behaviour.Initialize(this);
				}
			}

			if (emptyTask != null)
			{
				((ISkillBehaviour)emptyTask).Initialize(this);
			}
		}

		/// <summary>
		/// Behaviours in the asset's order.
		/// </summary>
		private List<ISkillBehaviour> GetBehaviourList()
		{
			List<ISkillBehaviour> list = new List<ISkillBehaviour>();
			if (behaviours == null)
			{
				return list;
			}

			foreach (ISkillBehaviour behaviour in behaviours.Gets())
			{
				list.Insert(0, behaviour);
			}

			return list;
		}

		void ISkill.Initialize(IEquipment equipment, ISkillable entity)
		{
			this.equipment = equipment;
			skillable = entity;
			BindAll(false);
		}

		/// <summary>
		/// A loaded skill keeps its use data; its behaviours are bound to it again before they are
		/// told the load is over.
		/// </summary>
		void ISkill.DidLoad()
		{
			BindAll(true);
			foreach (ISkillBehaviour behaviour in GetBehaviourList())
			{
				behaviour.DidLoad();
			}
		}

		Skill ISkill.GetRefSkill()
		{
			return refSkill;
		}

		/// <summary>
		/// The behaviours are copied from the new asset and its base attributes replace the old
		/// ones; owner, equipment, use data and run-time modifiers stay.
		/// </summary>
		void ISkill.UpdateSkill(Skill skill)
		{
			if (skill == null || skill == refSkill)
			{
				return;
			}

			refSkill = skill;
			IEnumerable<Attribute> modifiers = attributes != null ? new List<Attribute>(attributes.GetAllModifiers()) : null;
			attributes = CreateAttributes(skill, modifiers);
			SetupBehaviours();
			info.SetSkill(this);
			foreach (ISkillBehaviour behaviour in GetBehaviourList())
			{
				behaviour.Initialize(this);
			}
		}

		T ISkill.Get<T>()
		{
			return behaviours != null ? behaviours.Get<T>() : null;
		}

		[NotNull]
		SkillBehaviourTag ISkill.GetBehaviourTag()
		{
			SkillBehaviourTag tag = behaviours != null ? behaviours.Get<SkillBehaviourTag>() : null;
			return tag ?? new SkillBehaviourTag();
		}

		/// <summary>
		/// Never null: a skill without type behaviour answers a type with no flag set.
		/// </summary>
		SkillBehaviourType ISkill.GetBehaviourType()
		{
			SkillBehaviourType type = behaviours != null ? behaviours.Get<SkillBehaviourType>() : null;
			return type ?? new SkillBehaviourType();
		}

		/// <summary>
		/// Never null: a skill without task behaviour answers one with no task.
		/// </summary>
		SkillBehaviourTask ISkill.GetBehaviourTask()
		{
			SkillBehaviourTask task = behaviours != null ? behaviours.Get<SkillBehaviourTask>() : null;
			if (task != null)
			{
				return task;
			}

			if (emptyTask == null)
			{
				emptyTask = new SkillBehaviourTask();
				((ISkillBehaviour)emptyTask).Initialize(this);
			}

			return emptyTask;
		}

		ISkillInfo ISkill.GetInfo()
		{
			if (info == null)
			{
				info = new SkillInfoDefault();
				info.SetSkill(this);
			}

			return info;
		}

		SkillData ISkill.GetData()
		{
			return data;
		}

		IEquipment ISkill.GetEquipment()
		{
			return equipment;
		}

		ISkillable ISkill.GetSkillable()
		{
			return skillable;
		}

		INodeSkillable ISkill.GetNodeSkillable()
		{
			return skillable as INodeSkillable;
		}

		int ISkill.GetCooldown()
		{
			return data != null ? Mathf.Max(0, data.cooldown) : 0;
		}

		/// <summary>
		/// The skill's AttributeSkillLimitUseInTurn, 0 when it has none.
		/// </summary>
		int ISkill.GetLimitUseInTurn()
		{
			return attributes != null ? Mathf.RoundToInt(attributes.GetValue<AttributeSkillLimitUseInTurn>()) : 0;
		}

		/// <summary>
		/// Uses left this turn; int.MaxValue when there is no limit.
		/// </summary>
		int ISkill.GetRemainingUseInTurn()
		{
			int limit = ((ISkill)this).GetLimitUseInTurn();
			if (limit == 0)
			{
				return int.MaxValue;
			}

			return limit - (data != null ? data.nbUseInTurn : 0);
		}

		/// <summary>
		/// Ranged attacks cannot be used while an enemy holds the owner in melee, unless their type
		/// lifts the rule.
		/// </summary>
		bool ISkill.UseAggroMeleeRule()
		{
			SkillBehaviourType type = ((ISkill)this).GetBehaviourType();
			return type.Is(SkillBehaviourType.TYPE.ATTACK_RANGE) && !type.IgnoreAggroMeleeRule();
		}

		DamageConstant.DAMAGE_TYPE ISkill.GetDamageType()
		{
			SkillBehaviourTargetInfoValue value = ((ISkill)this).GetFirstTargetValue();
			return value != null ? value.GetDamageType() : DamageConstant.DAMAGE_TYPE.NONE;
		}

		SkillBehaviourTargetInfoValue ISkill.GetFirstTargetValue()
		{
			return GetFirstValue(0);
		}

		SkillBehaviourTargetInfoValue ISkill.GetSecondTargetValue()
		{
			return GetFirstValue(1);
		}

		/// <summary>
		/// First value of the target info at that index, or null.
		/// </summary>
		private SkillBehaviourTargetInfoValue GetFirstValue(int infoIndex)
		{
			SkillBehaviourTarget target = behaviours != null ? behaviours.Get<SkillBehaviourTarget>() : null;
			if (target == null)
			{
				return null;
			}

			ITargetResearcher targetInfo = target.GetInfo(infoIndex);
			if (targetInfo == null)
			{
				return null;
			}

			List<SkillBehaviourTargetInfoValue> values = targetInfo.GetValues();
			return values != null && values.Count > 0 ? values[0] : null;
		}

		AttributeModifierContainer IAttributable.GetAttributes()
		{
			if (attributes == null)
			{
				attributes = CreateAttributes(refSkill, null);
			}

			return attributes;
		}

		public override string ToString()
		{
			return "SkillInstance(" + (refSkill != null ? refSkill.name : "null") + ")";
		}

		/// <summary>
		/// Shared across all cached instances; see AddBehaviour for the sharing rule.
		/// </summary>
		private static Dictionary<Skill, List<ISkillBehaviour>> cachedSkillBehaviours = new Dictionary<Skill, List<ISkillBehaviour>>();
	}
}
