using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Damage taken from energetic hits is lowered by this amount.
	/// </summary>
	[Serializable]
	public class AttributeReceiveDamageEnergeticDecrease : Attribute
	{
	}
}
