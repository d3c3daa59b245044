/*
 * Serialized servoskull definition whose equipment and skill assets, set in the inspector, become
 * runtime instances when OnCreated runs. Its entity type is SERVOSKULL and it is never a troop.
 * Callers read the assets through GetRefEquipments and the instances through GetEquipments and
 * GetSkills, all lazy iterators over the current lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Data.Equipments;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Entities
{
	[CreateAssetMenu(menuName = "Entities/Servoskull/Base")]
	public class ServoskullDataBase : EntityDataBase
	{
		#region Properties
		[BoxGroup("Characteristics")][SerializeField]private Skill skillMove;
		[BoxGroup("Characteristics")] public float movementSpeed;
		[BoxGroup("Characteristics")] public float characterRadius = 1f;
		private ISkill skillMoveInstance;

		[SerializeField]List<Equipment> equipments = new List<Equipment>();
		private List<IEquipment> equipmentInstances = new List<IEquipment>();
		[SerializeField]List<Skill> skills = new List<Skill>();
		private List<ISkill> skillInstances = new List<ISkill>();
		#endregion
		protected override void OnCreated()
		{
			base.OnCreated();
			// Builds one instance per serialized entry, in list order, and appends to the instance
			// lists without clearing them.
			for (int i = 0; i < equipments.Count; i++)
			{
				IEquipment equipment = new EquipmentInstance(equipments[i], false);
				equipmentInstances.Add(equipment);
			}
			for (int i = 0; i < skills.Count; i++)
			{
				ISkill skill = new SkillInstance(skills[i], false);
				skillInstances.Add(skill);
			}
			// The move skill is optional; when it is unset, GetSkills leaves it out.
			if (skillMove != null)
			{
				skillMoveInstance = new SkillInstance(skillMove, false);
			}
		}
		public override TYPE GetEntityType()
		{
			return TYPE.SERVOSKULL;
		}
		public override bool IsTroop()
		{
			return false;
		}
		public IEnumerable<Equipment> GetRefEquipments()
		{
			foreach (var equipment in equipments)
			{
				yield return equipment;
			}
			yield break;
		}
		public IEnumerable<IEquipment> GetEquipments()
		{
			foreach (var equipment in equipmentInstances)
			{
				yield return equipment;
			}
			yield break;
		}
		public IEnumerable<ISkill> GetSkills()
		{
			foreach (var skill in skillInstances)
			{
				yield return skill;
			}
			// The move skill always comes last: skills [A, B] with skillMove M yield A, B, M.
			if (skillMoveInstance != null)
			{
				yield return skillMoveInstance;
			}
			yield break;
		}
	}
}
