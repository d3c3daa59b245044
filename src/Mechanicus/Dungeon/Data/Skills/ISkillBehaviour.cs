namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Part of a skill's behaviour (target, cost, cooldown, tags...). Each skill instance owns its
	/// own copies, bound to it through Initialize on a fresh skill or Load on a loaded one.
	/// </summary>
	public interface ISkillBehaviour
	{
		ISkill GetSkill();

		void Initialize(ISkill skill);

		void Load(ISkill skill);

		/// <summary>
		/// Called once every node of a loaded battle has its data back.
		/// </summary>
		void DidLoad();
	}
}
