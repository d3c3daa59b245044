namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Owner of skills: a unit on the battle map or its saved data in the hub.
	/// </summary>
	public interface ISkillable
	{
		SkillContainer GetSkills();
	}
}
