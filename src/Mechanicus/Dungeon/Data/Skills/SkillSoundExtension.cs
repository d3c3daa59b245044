namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Sound events of a skill asset, read from its sound behaviour; empty when it has none.
	/// </summary>
	public static class SkillSoundExtension
	{
		public static string GetSelectionSound(this Skill skill)
		{
			SkillBehaviourSound sound = skill != null ? skill.Get<SkillBehaviourSound>() : null;
			return sound != null ? sound.GetSelectionEvent() : string.Empty;
		}

		public static string GetUseSound(this Skill skill)
		{
			SkillBehaviourSound sound = skill != null ? skill.Get<SkillBehaviourSound>() : null;
			return sound != null ? sound.GetUseEvent() : string.Empty;
		}
	}
}
