/*
 * Singleton buff naming a skill tag for a counter skill.
 */
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffCounterExecuteSkill : Buff, IBuffSingleton
{
	/// <summary>
	/// Set on each instance and copied onto clones.
	/// </summary>
	public SkillBehaviourTag.TAG skillTag;

	public override object Clone()
	{
		BuffCounterExecuteSkill buffCounterExecuteSkill = base.Clone() as BuffCounterExecuteSkill;
		buffCounterExecuteSkill.skillTag = skillTag;
		return buffCounterExecuteSkill;
	}
}
