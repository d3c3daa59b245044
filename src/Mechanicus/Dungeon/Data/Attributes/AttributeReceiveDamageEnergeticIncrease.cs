using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Damage taken from energetic hits is raised by this amount.
	/// </summary>
	[Serializable]
	public class AttributeReceiveDamageEnergeticIncrease : Attribute
	{
	}
}
