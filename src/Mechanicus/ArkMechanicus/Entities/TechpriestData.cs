using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.AssetLibrary;

using Object = UnityEngine.Object;

namespace Mechanicus.ArkMechanicus.Entities {
	/// <summary>
	/// A techpriest of the ark's team, kept in the save: its name, level and experience, the skills
	/// learned in its skill tree, the equipment plugged into its slots and its statistics. The
	/// equipment and skill instances are rebuilt from these whenever they change.
	/// </summary>
	[Serializable]
	public class TechpriestData : EntityData {
		#region Fields
		public string firstname;
		public string lastname;
		public int level;
		public int xp;

		/// <summary>
		/// Energy the techpriest can give to plugged equipment; one more per level.
		/// </summary>
		public int augmentCapacity;

		/// <summary>
		/// Skill tree points not yet spent.
		/// </summary>
		public int skillTreePoints;

		public TechpriestInfo info;

		public TechpriestStatsContainer statistics;

		[SerializeField]
		private SkillTreeData skillTreeData;

		/// <summary>
		/// Skills learned in the skill tree, in the order they were learned.
		/// </summary>
		[SerializeField]
		private List<Skill> learnedSkills = new List<Skill>();

		/// <summary>
		/// Equipment plugged by the player, one per slot.
		/// </summary>
		[SerializeField]
		private Dictionary<SLOT, Equipment> customizations = new Dictionary<SLOT, Equipment>();

		[NonSerialized]
		private Dictionary<SLOT, IEquipment> customizationInstances = new Dictionary<SLOT, IEquipment>();

		[NonSerialized]
		private SkillTree skillTree;

		[NonSerialized]
		private CustomizationTechpriestModel model;
		#endregion

		#region Events
		/// <summary>
		/// Raised each time new skill tree data is given to the techpriest.
		/// </summary>
		[field: NonSerialized]
		public event Action OnSkillTreeDataChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Setting the data rebuilds the skills from it and tells the listeners.
		/// </summary>
		[ShowInInspector]
		public SkillTreeData SkillTreeData {
			get {
				if(skillTreeData == null)
					skillTreeData = new SkillTreeData();
				return skillTreeData;
			}
			set {
				skillTreeData = value;
				RefreshSkillsEquipments();
				OnSkillTreeDataChanged?.Invoke();
			}
		}
		#endregion

		#region Setup
		public TechpriestData() {
		}

		/// <summary>
		/// A new techpriest takes its name, level and experience from the asset and the next look of
		/// the library.
		/// </summary>
		protected override void Setup(EntityControllableDataBase baseData) {
			TechpriestDataBase techpriestBase = baseData as TechpriestDataBase;
			if(techpriestBase != null) {
				firstname = techpriestBase.firstname;
				lastname = techpriestBase.lastname;
				level = techpriestBase.level;
				xp = techpriestBase.xp;
				augmentCapacity = techpriestBase.augmentCapacity;
			}

			MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
			if(info == null && library != null)
				info = library.GetNextTechpriestInfo();

			if(statistics == null)
				statistics = new TechpriestStatsContainer();

			base.Setup(baseData);
		}

		protected override void OnSerializing() {
		}

		protected override void OnDeserialized() {
			if(statistics == null)
				statistics = new TechpriestStatsContainer();
			if(learnedSkills == null)
				learnedSkills = new List<Skill>();
			if(customizations == null)
				customizations = new Dictionary<SLOT, Equipment>();
			skillTree = null;
		}

		/// <summary>
		/// The asset's skills, then the skills learned in the tree, each with the attribute
		/// modifiers it gives its owner.
		/// </summary>
		protected override void SetupSkills() {
			base.SetupSkills();
			if(learnedSkills == null)
				return;

			foreach(Skill skillBase in learnedSkills) {
				if(skillBase == null)
					continue;
				ISkill skillInstance = new SkillInstance(skillBase);
				skillInstance.Initialize(null, this);

				SkillBehaviourOwnerAttributeModifier attributeSkill = skillBase.Get<SkillBehaviourOwnerAttributeModifier>();
				if(attributeSkill != null && attributes != null) {
					attributes.AddModifiers(attributeSkill.GetAttributes().GetAll());
				}
				skillsData.Add(skillInstance);
			}
		}

		/// <summary>
		/// The asset's equipment, then the plugged equipment slot by slot; the skills each one adds
		/// join the techpriest's skills.
		/// </summary>
		protected override void SetupEquipments() {
			base.SetupEquipments();
			customizationInstances = new Dictionary<SLOT, IEquipment>();
			if(customizations == null)
				return;

			foreach(KeyValuePair<SLOT, Equipment> customization in customizations) {
				if(customization.Value == null)
					continue;
				IEquipment equipment = new EquipmentInstance(customization.Value);
				equipment.Initialize(this);
				equipmentsData.Add(equipment);
				customizationInstances[customization.Key] = equipment;
				foreach(ISkill skill in equipment.GetAdditionalSkills()) {
					skill.Initialize(equipment, this);
					skillsData.Add(skill);
				}
			}
		}
		#endregion

		#region Methods
		public TechpriestInfo GetInfo() {
			return info;
		}

		public override string GetName() {
			return firstname + " " + lastname;
		}

		public override int GetDeploymentCognitionCost() {
			return 0;
		}

		/// <summary>
		/// Deployment capacity the techpriest takes in a mission.
		/// </summary>
		public int GetDeploymentCost() {
			return baseData != null ? baseData.deploymentCost : 0;
		}

		public int GetMaxLife() {
			if(attributes == null)
				return 0;
			return Mathf.RoundToInt(attributes.GetValue<AttributeHPMax>());
		}

		/// <summary>
		/// Techpriests are repaired on the ark, so between missions their life is their maximum.
		/// </summary>
		public int GetLife() {
			return GetMaxLife();
		}

		public void AddLevel() {
			level++;
			xp = 0;
		}

		public void AddSkill(Skill skill) {
			if(skill == null)
				return;
			if(learnedSkills == null)
				learnedSkills = new List<Skill>();
			learnedSkills.Add(skill);
			RefreshSkillsEquipments();
			RefreshModels();
		}

		/// <summary>
		/// The tree built from the library's tree with this techpriest's data; the same instance is
		/// given back until the data is replaced.
		/// </summary>
		public SkillTree GetSkillTree() {
			if(skillTree != null && skillTree.GetData() == SkillTreeData)
				return skillTree;

			MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
			if(library == null || library.skillTreeConfig == null)
				return null;

			skillTree = library.skillTreeConfig.CreateInstance(SkillTreeData);
			return skillTree;
		}

		/// <summary>
		/// Drops the listeners added on the skill tree, as when its window is left.
		/// </summary>
		public void UnlistenSkillTree() {
			if(skillTree != null)
				skillTree.ClearListener();
		}
		#endregion

		#region Customization
		/// <summary>
		/// Every skill of the techpriest: the asset's, the learned ones and those its equipment
		/// gives.
		/// </summary>
		public IEnumerable<ISkill> GetEquipedSkills() {
			if(skillsData == null)
				yield break;
			foreach(ISkill skill in skillsData)
				yield return skill;
		}

		public IEnumerable<IEquipment> GetEquipments() {
			if(equipmentsData == null)
				yield break;
			foreach(IEquipment equipment in equipmentsData)
				yield return equipment;
		}

		/// <summary>
		/// The equipment plugged in the slot, or null.
		/// </summary>
		public IEquipment GetEquipment(SLOT slot) {
			if(customizationInstances == null)
				return null;
			IEquipment equipment;
			if(customizationInstances.TryGetValue(slot, out equipment))
				return equipment;
			return null;
		}

		/// <summary>
		/// Plugs the equipment in the slot, replacing what was there.
		/// </summary>
		public void AddCustomization(SLOT slot, Equipment equipment) {
			if(equipment == null) {
				RemoveCustomization(slot);
				return;
			}
			customizations[slot] = equipment;
			RefreshSkillsEquipments();
			RefreshModels();
		}

		public void RemoveCustomization(SLOT slot) {
			if(!customizations.Remove(slot))
				return;
			RefreshSkillsEquipments();
			RefreshModels();
		}

		/// <summary>
		/// Without a weapon plugged in the hands or either weapon slot, the techpriest cannot fight.
		/// </summary>
		public bool IsNaked() {
			return GetEquipment(SLOT.HANDS) == null
				&& GetEquipment(SLOT.WEAPON_LEFT) == null
				&& GetEquipment(SLOT.WEAPON_RIGHT) == null;
		}

		public int GetTotalEnergy() {
			int total = augmentCapacity;
			MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
			if(library != null && library.gameplayConfig != null)
				total = Mathf.Min(total, library.gameplayConfig.maxAugmentCapacity);
			return Mathf.Max(0, total);
		}

		/// <summary>
		/// Sum of the plug costs of the equipment in the slots.
		/// </summary>
		public int GetUsedEnergy() {
			int used = 0;
			if(customizationInstances == null)
				return used;
			foreach(IEquipment equipment in customizationInstances.Values)
				used += GetPlugCost(equipment);
			return used;
		}

		/// <summary>
		/// Energy an equipment plugged in the slot may cost: what is free, plus what the equipment
		/// already in that slot gives back when it is replaced. With 5 total, 4 used of which 2 by
		/// the slot, 3 remain for it.
		/// </summary>
		public int GetRemainingEnergyForSlot(SLOT slot) {
			return GetTotalEnergy() - GetUsedEnergy() + GetPlugCost(GetEquipment(slot));
		}

		private static int GetPlugCost(IEquipment equipment) {
			if(equipment == null)
				return 0;
			EquipmentBehaviourModelCustomizeTechpriest customize = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
			return customize != null ? customize.GetPlugCost() : 0;
		}
		#endregion

		#region Model
		public CustomizationTechpriestModel GetModel() {
			return model;
		}

		/// <summary>
		/// The model is built and placed under the parent before the first frame is waited, so the
		/// caller can use GetModel right after starting this; its look is refreshed one frame later,
		/// once its animator runs.
		/// </summary>
		public IEnumerator SpawnTechpriest(Transform parent) {
			if(model != null)
				Object.Destroy(model.gameObject);
			model = null;

			MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
			if(library == null || library.customizationTechpriest == null)
				yield break;

			model = library.customizationTechpriest.InstanciateModel(info, GetEquipments(), skillsData);
			if(parent != null)
				model.transform.SetParent(parent, false);

			yield return null;

			RefreshModels();
		}

		/// <summary>
		/// Shows the current look and equipment on the model, when it exists.
		/// </summary>
		public void RefreshModels() {
			if(model == null)
				return;
			model.Refresh(info, GetEquipments(), skillsData);
		}

		public override GameObject SpawnGameObject() {
			return Object.Instantiate(baseData.prefabEntity);
		}

		/// <summary>
		/// The entity gets its own copy of the asset carrying this techpriest's name, level and
		/// experience, and keeps this data for its portrait, statistics and equipment.
		/// </summary>
		public override IEntityMechanicus CreateEntity() {
			Techpriest entity = new Techpriest(this);
			((IEntity)entity).RefData = baseData;
			TechpriestDataBase techpriestBase = baseData as TechpriestDataBase;
			if(techpriestBase != null) {
				techpriestBase = Object.Instantiate(techpriestBase);
				techpriestBase.firstname = firstname;
				techpriestBase.lastname = lastname;
				techpriestBase.level = level;
				techpriestBase.xp = xp;
			}
			entity.baseData = techpriestBase;
			entity.entityDataGuid = GetGuid();
			return entity;
		}
		#endregion
	}
}
