using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Number of times an equipment's skills may be used in one turn; 0 means no limit.
	/// </summary>
	[Serializable]
	public class AttributeSkillLimitUseInTurn : Attribute
	{
	}
}
