using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Battle state of a controllable unit: its life, attributes, skills and equipment, the portrait
	/// and the state flags the battle reads. Setup takes what the entity describes; Initialize builds
	/// the containers once the node is known. The entity and the node are not saved: loading a save
	/// carries them over from the data being replaced.
	/// </summary>
	[Serializable]
	public abstract class NodeControllableData<TDataBase, TNode, TEntity, TData> : ISavedInjectable
		where TDataBase : EntityControllableDataBase
		where TNode : NodeControllable<TData, TEntity, TDataBase, TNode>
		where TEntity : EntityControllable<TDataBase, TNode>
		where TData : NodeControllableData<TDataBase, TNode, TEntity, TData>, new()
	{
		#region Fields
		[NonSerialized]
		public TEntity entity;

		[NonSerialized]
		protected TNode node;

		/// <summary>
		/// The side the unit fights for, set on the unit's prefab.
		/// </summary>
		public Player player;

		public Guid entityDataGuid;

		public AWAKE_LEVEL awakeLevel;

		public bool isActive = true;

		public EntityLife life = new EntityLife();

		public AttributeModifierContainer attributes = new AttributeModifierContainer();

		public SkillContainer skills = new SkillContainer();

		public EquipmentContainer equipments = new EquipmentContainer();

		public int revivedTimes;

		public int reviveCountdown;

		public bool hasBlood = true;

		public bool isMetalic;

		public bool isRevivable;

		public bool hasBeenInMainNoosphere;

		public Sprite sprAvatar;

		public Sprite sprAvatarDisabled;

		public Material matAvatar;

		public string sfxSelection;
		#endregion

		#region ISavedInjectable
		/// <summary>
		/// Called on the loaded data with the live data as oldObj: the entity and the node, which are
		/// not saved, are carried over before the unit-specific part runs.
		/// </summary>
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			TData oldData = oldObj as TData;
			TData newData = newObj as TData;
			if (oldData == null || newData == null)
			{
				return;
			}

			newData.entity = oldData.entity;
			newData.node = oldData.node;
			if (newData.player == null)
			{
				newData.player = oldData.player;
			}

			// The behaviours of an equipment are not saved: each loaded equipment builds them again
			// from its asset for the unit, keeping its saved use counts and data.
			if (newData.equipments != null)
			{
				foreach (IEquipment equipment in newData.equipments.Gets())
				{
					if (equipment != null)
					{
						equipment.Load(newData.node);
					}
				}
			}

			// Nor is the owner of a skill: each loaded skill is bound to the unit again.
			if (newData.skills != null)
			{
				foreach (ISkill skill in newData.skills.GetAllSkills())
				{
					if (skill != null)
					{
						skill.Initialize(skill.GetEquipment(), newData.node);
					}
				}
			}

			Inject(oldData, newData);
		}

		protected abstract void Inject(TData oldData, TData newData);
		#endregion

		#region Setup
		/// <summary>
		/// Takes the description of the unit from the entity's data: portrait, life, sounds and the
		/// flags the battle reads.
		/// </summary>
		public virtual void Setup(TEntity entity)
		{
			this.entity = entity;
			if (entity == null)
			{
				return;
			}

			entityDataGuid = entity.entityDataGuid;
			awakeLevel = entity.awakeLevel;

			TDataBase baseData = entity.baseData;
			if (baseData == null)
			{
				return;
			}

			sprAvatar = baseData.sprAvatar;
			sprAvatarDisabled = baseData.sprAvatarDisabled;
			matAvatar = baseData.matAvatar;
			sfxSelection = baseData.sfxSelection;
			hasBlood = baseData.hasBlood;
			isMetalic = baseData.isMetalic;
			isRevivable = baseData.isRevivable;
			if (baseData.life != null)
			{
				life = baseData.life.Clone() as EntityLife;
			}
			if (life == null)
			{
				life = new EntityLife();
			}
			life.Reset();
		}

		/// <summary>
		/// Builds the attributes, skills and equipment of the unit, all owned by the node. An entity
		/// that carries its own (the ark's data of a techpriest) gives them; any other unit gets them
		/// from its data asset. Life maxima then follow the attributes and the unit starts at full
		/// life.
		/// </summary>
		public virtual void Initialize(TNode node)
		{
			this.node = node;

			attributes = CreateAttributes();
			skills = new SkillContainer();
			equipments = new EquipmentContainer();

			IEquipable equipable = entity as IEquipable;
			if (equipable != null)
			{
				AddEquipments(equipable.GetEquipedEquipments());
				AddSkills(equipable.GetEquipedSkills());
			}
			else
			{
				CreateSkillsEquipments();
			}

			if (life == null)
			{
				life = new EntityLife();
			}
			life.SetMaxFrom(node);
			foreach (EntityLife.TYPE type in Enum.GetValues(typeof(EntityLife.TYPE)))
			{
				life.Refill(type);
			}
		}

		private AttributeModifierContainer CreateAttributes()
		{
			IAttributable attributable = entity as IAttributable;
			if (attributable != null && attributable.GetAttributes() != null)
			{
				return attributable.GetAttributes();
			}

			AttributeModifierContainer container = new AttributeModifierContainer();
			TDataBase baseData = entity != null ? entity.baseData : null;
			if (baseData == null)
			{
				return container;
			}

			if (baseData.life != null)
			{
				container.Add(new AttributeHPMax(baseData.life.GetRawMax(EntityLife.TYPE.HEALTH)));
				container.Add(new AttributeArmorEnergeticMax(baseData.life.GetRawMax(EntityLife.TYPE.ARMOR_ENERGETIC)));
				container.Add(new AttributeArmorPhysicalMax(baseData.life.GetRawMax(EntityLife.TYPE.ARMOR_PHYSICAL)));
			}
			container.Add(new AttributeDamage(baseData.damage));
			container.Add(new AttributeCritical(baseData.criticalRate));
			container.Add(new AttributePiercing(baseData.piercing));
			container.Add(new AttributeInitiative(baseData.initiative));
			container.Add(new AttributeDodge(baseData.dodgeRate));
			container.Add(new AttributeMovementRangeMax(baseData.movementRangeMax));
			container.Add(new AttributeMovementSpeed(baseData.movementSpeed));
			container.Add(new AttributeCognitionPointCollect(baseData.cognitionPointCollect));
			container.Add(new AttributeNoosphereRadius(baseData.noosphereRadius));
			container.CacheData();
			return container;
		}

		/// <summary>
		/// Skills of the data asset first, then each equipment with the skills it adds, as the ark
		/// builds its units.
		/// </summary>
		private void CreateSkillsEquipments()
		{
			TDataBase baseData = entity != null ? entity.baseData : null;
			if (baseData == null)
			{
				return;
			}

			foreach (Skill skillBase in baseData.GetRefSkills())
			{
				if (skillBase == null)
				{
					continue;
				}

				ISkill skill = new SkillInstance(skillBase);
				skill.Initialize(null, node);
				skills.Add(skill);
			}

			foreach (Equipment equipmentBase in baseData.GetRefEquipments())
			{
				IEquipment equipment = new EquipmentInstance(equipmentBase);
				equipment.Initialize(node);
				equipments.Add(equipment);
				foreach (ISkill skill in equipment.GetAdditionalSkills())
				{
					skill.Initialize(equipment, node);
					skills.Add(skill);
				}
			}
		}

		/// <summary>
		/// Equipment and skills handed over by the entity are bound to the node, so the battle finds
		/// the unit from them.
		/// </summary>
		private void AddEquipments(IEnumerable<IEquipment> equipmentsToAdd)
		{
			if (equipmentsToAdd == null)
			{
				return;
			}

			foreach (IEquipment equipment in equipmentsToAdd)
			{
				if (equipment == null)
				{
					continue;
				}

				equipment.Initialize(node);
				equipments.Add(equipment);
			}
		}

		private void AddSkills(IEnumerable<ISkill> skillsToAdd)
		{
			if (skillsToAdd == null)
			{
				return;
			}

			foreach (ISkill skill in skillsToAdd)
			{
				if (skill == null)
				{
					continue;
				}

				skill.Initialize(skill.GetEquipment(), node);
				skills.Add(skill);
			}
		}
		#endregion

		#region Methods
		public EntityControllableDataBase.ARMOR_TYPE GetArmorType()
		{
			if (entity == null || entity.baseData == null)
			{
				return EntityControllableDataBase.ARMOR_TYPE.NONE;
			}

			return entity.baseData.armorType;
		}

		/// <summary>
		/// The maximum of the armour the unit starts with, 0 without armour.
		/// </summary>
		public int GetArmor()
		{
			switch (GetArmorType())
			{
				case EntityControllableDataBase.ARMOR_TYPE.PHYSICAL:
					return Mathf.RoundToInt(attributes.GetValue<AttributeArmorPhysicalMax>());
				case EntityControllableDataBase.ARMOR_TYPE.ENERGETIC:
					return Mathf.RoundToInt(attributes.GetValue<AttributeArmorEnergeticMax>());
			}

			return 0;
		}
		#endregion
	}
}
