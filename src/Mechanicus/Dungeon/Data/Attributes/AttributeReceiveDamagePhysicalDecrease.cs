using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Damage taken from physical hits is lowered by this amount.
	/// </summary>
	[Serializable]
	public class AttributeReceiveDamagePhysicalDecrease : Attribute
	{
	}
}
