using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset of a unit that takes turns: its characteristics, the skills and equipment it
	/// starts with, and what it costs to deploy or is worth when killed.
	/// </summary>
	public abstract class EntityControllableDataBase : EntityDataBase
	{
		#region Nested Types
		/// <summary>
		/// The armour a unit starts a battle with.
		/// </summary>
		public enum ARMOR_TYPE
		{
			NONE,
			PHYSICAL,
			ENERGETIC
		}
		#endregion

		#region Properties
		[BoxGroup("Characteristics")] public EntityLife life = new EntityLife();
		[BoxGroup("Characteristics")] public ARMOR_TYPE armorType = ARMOR_TYPE.NONE;
		/// <summary>
		/// Largest random damage taken off the health when the unit is put on the map, so units of
		/// one kind do not all start with the same health.
		/// </summary>
		[BoxGroup("Characteristics")] public int randomHpDamage;
		[BoxGroup("Characteristics")] public float damage;
		[BoxGroup("Characteristics")] public float criticalRate;
		[BoxGroup("Characteristics")] public float piercing;
		[BoxGroup("Characteristics")] public float initiative;
		[BoxGroup("Characteristics")] public float dodgeRate;
		[BoxGroup("Characteristics")] public float movementRangeMax;
		[BoxGroup("Characteristics")] public float movementSpeed;
		[BoxGroup("Characteristics")] public float cognitionPointCollect;
		[BoxGroup("Characteristics")] public float noosphereRadius;
		[BoxGroup("Characteristics")] public float characterRadius = 1f;
		/// <summary>
		/// Side of the square of grid cells the unit stands on.
		/// </summary>
		[BoxGroup("Characteristics")] public int size = 1;
		[BoxGroup("Characteristics")] public bool hasBlood = true;
		[BoxGroup("Characteristics")] public bool isMetalic;
		[BoxGroup("Characteristics")] public bool isRevivable;

		/// <summary>
		/// Deployment capacity the unit takes in a mission.
		/// </summary>
		[BoxGroup("Deployment")] public int deploymentCost;
		/// <summary>
		/// Blackstone paid to take the unit on a mission.
		/// </summary>
		[BoxGroup("Deployment")][SerializeField] private int missionDeploymentCost;
		/// <summary>
		/// Blackstone earned when the unit is killed.
		/// </summary>
		[BoxGroup("Deployment")][SerializeField] private int resourceEndMissionScore;

		[BoxGroup("Sounds")]
		[FMODUnity.EventRef] public string sfxSelection;
		[BoxGroup("Sounds")]
		[FMODUnity.EventRef] public string sfxSelectionHub;

		[BoxGroup("AI")]
		public List<EntityControllableBehaviorInfo> behaviors = new List<EntityControllableBehaviorInfo>();

		[BoxGroup("Skills")][SerializeField] private Skill skillMove;
		[BoxGroup("Skills")][SerializeField] private List<Skill> skills = new List<Skill>();
		[BoxGroup("Equipments")][SerializeField] private List<Equipment> equipments = new List<Equipment>();
		#endregion

		#region Methods
		/// <summary>
		/// The blackstone cost, lowered by the ark's troop cost reduction: a cost of 10 with a 0.2
		/// reduction gives 8. Rounded up, and never below 0.
		/// </summary>
		public int GetMissionDeploymentCost()
		{
			float reduction = 0f;
			var saveState = SaveManager.Get();
			if (saveState != null && saveState.dataArk != null && saveState.dataArk.tech != null)
			{
				reduction = Mathf.Clamp01(saveState.dataArk.tech.reduceTroopDeploymentCost);
			}
			return Mathf.Max(0, Mathf.CeilToInt(missionDeploymentCost * (1f - reduction)));
		}

		public int GetResourceEndMissionScore()
		{
			return resourceEndMissionScore;
		}

		/// <summary>
		/// Null entries are yielded too; callers skip them. The move skill, when set, comes last.
		/// </summary>
		public IEnumerable<Skill> GetRefSkills()
		{
			foreach (var skill in skills)
			{
				yield return skill;
			}
			if (skillMove != null)
			{
				yield return skillMove;
			}
		}

		public IEnumerable<Equipment> GetRefEquipments()
		{
			foreach (var equipment in equipments)
			{
				if (equipment == null)
				{
					continue;
				}
				yield return equipment;
			}
		}
		#endregion
	}
}
