using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Runtime skill of one owner, built from a Skill asset; its attributes are the modifiers the
	/// skill brings.
	/// </summary>
	public interface ISkill : IAttributable
	{
		/// <summary>
		/// Binds a fresh skill to the equipment it comes from (null for a skill of the unit itself)
		/// and to its owner.
		/// </summary>
		void Initialize(IEquipment equipment = null, ISkillable entity = null);

		/// <summary>
		/// Called once every node of a loaded battle has its data back.
		/// </summary>
		void DidLoad();

		Skill GetRefSkill();

		/// <summary>
		/// Swaps the asset the skill is built from, e.g. to the machine spirit variant, keeping its
		/// owner, equipment and use data.
		/// </summary>
		void UpdateSkill(Skill skill);

		T Get<T>() where T : class, ISkillBehaviour;

		/// <summary>
		/// Never null: a skill without tags answers an empty tag behaviour.
		/// </summary>
		SkillBehaviourTag GetBehaviourTag();

		SkillBehaviourType GetBehaviourType();

		SkillBehaviourTask GetBehaviourTask();

		ISkillInfo GetInfo();

		SkillData GetData();

		/// <summary>
		/// Null for a skill that does not come from an equipment.
		/// </summary>
		IEquipment GetEquipment();

		ISkillable GetSkillable();

		/// <summary>
		/// Null while the owner is not a node on the map, e.g. in the hub.
		/// </summary>
		INodeSkillable GetNodeSkillable();

		/// <summary>
		/// Turns left before the skill can be used again; 0 when it is ready.
		/// </summary>
		int GetCooldown();

		/// <summary>
		/// Uses allowed in one turn; 0 means no limit.
		/// </summary>
		int GetLimitUseInTurn();

		int GetRemainingUseInTurn();

		/// <summary>
		/// Whether an adjacent melee enemy stops the skill from being used.
		/// </summary>
		bool UseAggroMeleeRule();

		/// <summary>
		/// Damage kind of the first target value, NONE for a skill that deals no damage.
		/// </summary>
		DamageConstant.DAMAGE_TYPE GetDamageType();

		/// <summary>
		/// First value of the default target info, or null when there is none.
		/// </summary>
		SkillBehaviourTargetInfoValue GetFirstTargetValue();

		/// <summary>
		/// First value of the second target info (e.g. the chained hits), or null when there is
		/// none.
		/// </summary>
		SkillBehaviourTargetInfoValue GetSecondTargetValue();
	}
}
