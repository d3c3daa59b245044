using Mechanicus.Dungeon.Config;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Usability checks of one skill; each check returns the first error found, or NONE.
	/// </summary>
	public interface ISkillInfo
	{
		void SetSkill(ISkill skill);

		/// <summary>
		/// Everything CanUse checks, plus the costs of running the skill now.
		/// </summary>
		ActionErrorConfig.ERROR CanExecute(bool ignoreAggroMelee = false);

		ActionErrorConfig.ERROR CanUse(bool ignoreAggroMelee = false);

		/// <summary>
		/// Whether the object can be aimed at; an object that is no node passes.
		/// </summary>
		ActionErrorConfig.ERROR CanTarget(object obj);
	}
}
