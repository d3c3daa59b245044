/*
 * Abstract serializable base for ark unit data. It holds a reference to the unit's base asset, its
 * attribute container, and the skill and equipment instances built from that asset. Create picks
 * the concrete subclass from the base data's entity type and gives it a fresh guid. It assigns
 * baseData and then runs Setup, which builds the default attributes, then the skills, then the
 * equipment. After deserialization the skill and equipment lists are rebuilt from baseData in the
 * same order. Subclasses provide the serialization hooks, spawning, the name, the deployment cost
 * and the runtime entity.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.OdinInspector;

using UnityEngine;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mechanicus.ArkMechanicus.Entities {
	[Serializable]
	public abstract class EntityData : UniqueObject, ISkillable, IEquipable, IAttributable {
		#region Nested Classes
		#endregion
		#region Delegates
		#endregion
		#region Constants
		#endregion
		#region Fields

		#region Variables

		[ShowInInspector]
		public EntityControllableDataBase baseData;
		/// <summary>
		/// Holds the base stats from SetDefaultAttributes plus any owner modifiers that SetupSkills
		/// adds.
		/// </summary>
		public AttributeModifierContainer attributes;

		[ShowInInspector]
		protected List<IEquipment> equipmentsData;
		[ShowInInspector]
		protected List<ISkill> skillsData;

		#endregion
		#region Events
		#endregion

		#endregion
		
		#region Methods
		protected EntityData() {
		}

		[OnSerializing]
		internal void OnSerializingMethod(StreamingContext context) {
			this.OnSerializing();
		}

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context) {
			// Skills must be rebuilt before equipment: SetupSkills replaces skillsData, and
			// SetupEquipments appends equipment skills to it.
			this.OnDeserialized();
			this.SetupSkills();
			this.SetupEquipments();
		}

		/// <summary>
		/// Rebuilds only the two lists. The attributes container is not reset here.
		/// </summary>
		public void RefreshSkillsEquipments() {
			this.SetupSkills();
			this.SetupEquipments();
		}

		/// <summary>
		/// The order matters. SetupSkills writes modifiers into attributes, so attributes must
		/// exist first. SetupEquipments adds to skillsData, so skills come before equipment. Both
		/// methods read the baseData field, not this parameter.
		/// </summary>
		protected virtual void Setup(EntityControllableDataBase baseData) {
			SetDefaultAttributes();
			SetupSkills();
			SetupEquipments();
		}

		protected virtual void SetupSkills() {
			// Each call starts a new list and drops earlier skill instances. Null entries in the
			// base skill list are skipped.
			skillsData = new List<ISkill>();
			foreach(Skill skillBase in baseData.GetRefSkills()) {
				if(skillBase == null)
					continue;
				ISkill skillInstance = new SkillInstance(skillBase);
				// The first argument is null because this skill comes from the unit itself;
				// equipment skills below pass their equipment instead.
				skillInstance.Initialize(null, this);

				// Skills that carry an owner attribute behaviour push all of its modifiers into
				// this entity's attributes.
				SkillBehaviourOwnerAttributeModifier attributeSkill = skillBase.Get<SkillBehaviourOwnerAttributeModifier>();
				if(attributeSkill != null) {
					attributes.AddModifiers(attributeSkill.GetAttributes().GetAll());
				}
				skillsData.Add(skillInstance);
			}
		}

		protected virtual void SetupEquipments() {
			// Throws if skillsData is still null, because each equipment's extra skills are
			// appended to it.
			equipmentsData = new List<IEquipment>();
			foreach(Equipment equipmentBase in baseData.GetRefEquipments()) {
				IEquipment equipment = new EquipmentInstance(equipmentBase);
				equipment.Initialize(this);
				equipmentsData.Add(equipment);
				foreach(ISkill skill in equipment.GetAdditionalSkills()) {
					skill.Initialize(equipment, this);
					skillsData.Add(skill);
				}
			}
		}

		protected void SetDefaultAttributes() {
			// If the base data, its life, the save manager, the ark data or its settings is
			// missing, the entity gets an empty attribute container and no stats.
			if(baseData == null || baseData.life == null || SaveManager.Get() == null
				|| SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.Settings == null) {
				attributes = new AttributeModifierContainer();
				return;
			}
			float health = baseData.life.GetRawMax(EntityLife.TYPE.HEALTH);
			// Techpriest health is scaled by the TpLife percentage and kept at 1 or more. Raw 200
			// with TpLife 50 gives 300; with TpLife -100 it gives 0, which is raised to 1.
			if(this is TechpriestData) {
				health += health * (SaveManager.Get().dataArk.Settings.TpLife / 100f);
				health = Mathf.Clamp(health, 1, health);
			}

			attributes = new AttributeModifierContainer();
			attributes.Add(new AttributeHPMax(health));
			attributes.Add(new AttributeArmorEnergeticMax(baseData.life.GetRawMax(EntityLife.TYPE.ARMOR_ENERGETIC)));
			attributes.Add(new AttributeArmorPhysicalMax(baseData.life.GetRawMax(EntityLife.TYPE.ARMOR_PHYSICAL)));
			attributes.Add(new AttributeDamage(baseData.damage));
			attributes.Add(new AttributeCritical(baseData.criticalRate));
			attributes.Add(new AttributePiercing(baseData.piercing));
			attributes.Add(new AttributeInitiative(baseData.initiative));
			attributes.Add(new AttributeDodge(baseData.dodgeRate));
			attributes.Add(new AttributeMovementRangeMax(baseData.movementRangeMax));
			attributes.Add(new AttributeMovementSpeed(baseData.movementSpeed));
			attributes.Add(new AttributeCognitionPointCollect(baseData.cognitionPointCollect));
			attributes.Add(new AttributeNoosphereRadius(baseData.noosphereRadius));
		}

		/// <summary>
		/// baseData must not be null, since its type is read first. Any type not listed throws.
		/// Each call makes a new guid, so two entities made from the same base data are different
		/// objects.
		/// </summary>
		public static EntityData Create(EntityControllableDataBase baseData) {
			EntityData entity = null;
			
			switch (baseData.GetEntityType()) {
				case EntityDataBase.TYPE.TECHPRIEST:
					entity = new TechpriestData();
					break;
				case EntityDataBase.TYPE.SERVITOR:
					entity = new ServitorData();
					break;
				case EntityDataBase.TYPE.SKITARII_RANGER:
					entity = new SkitariiRangerData();
					break;
				case EntityDataBase.TYPE.SKITARII_RANGER_MELEE:
					entity = new SkitariiRangerMeleeData();
					break;
				case EntityDataBase.TYPE.SKITARII_VANGUARD:
					entity = new SkitariiVanguardData();
					break;
				case EntityDataBase.TYPE.SKITARII_VANGUARD_MELEE:
					entity = new SkitariiVanguardMeleeData();
					break;
				case EntityDataBase.TYPE.KASTELAN_ROBOT:
					entity = new KastelanRobotData();
					break;
				case EntityDataBase.TYPE.KATAPHRON:
					entity = new KataphronData();
					break;
				case EntityDataBase.TYPE.SICARIAN_INFILTRATOR:
					entity = new SicarianInflitratorData();
					break;
				case EntityDataBase.TYPE.SICARIAN_RUSTALKER:
					entity = new SicarianRustalkerData();
					break;
				default:
					throw new Exception("An entity data has to be created");
			}

			// Create a new guid for objects
			entity.SetGuid(Guid.NewGuid());
			// Must be assigned before Setup, because the setup steps read this field.
			entity.baseData = baseData;
			entity.Setup(baseData);
			return entity;
		}

		public static EntityData CreateDefault(EntityDataBase.TYPE entity) {
			EntityControllableDataBase baseData = AssetLibrary.Get<MechanicusLibrary>().GetDefaultDataBase(entity);
			return Create(baseData);
		}


		#region IAttributable Implementation
		public AttributeModifierContainer GetAttributes() {
			return attributes;
		}
		#endregion

		#region ISkillable Implementation
		/// <summary>
		/// Wraps the live skill list in a new container on every call.
		/// </summary>
		SkillContainer ISkillable.GetSkills() {
			
			SkillContainer container = new SkillContainer();
			container.Add(skillsData);
			return container;
		}
		#endregion

		#region IEquipable Implementation
		/// <summary>
		/// Returns the list field itself, so callers see any later rebuild only if they ask again.
		/// </summary>
		IEnumerable<IEquipment> IEquipable.GetEquipedEquipments() {
			return equipmentsData;
		}

		IEnumerable<ISkill> IEquipable.GetEquipedSkills() {
			return skillsData;
		}
		#endregion
		#endregion

		#region Abstract Methods

		protected abstract void OnSerializing();
		protected abstract void OnDeserialized();
		public abstract GameObject SpawnGameObject();
		public abstract string GetName();
		public abstract int GetDeploymentCognitionCost();
		public abstract IEntityMechanicus CreateEntity();

		#endregion
	}
}
