using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Damage taken from physical hits is raised by this amount.
	/// </summary>
	[Serializable]
	public class AttributeReceiveDamagePhysicalIncrease : Attribute
	{
	}
}
