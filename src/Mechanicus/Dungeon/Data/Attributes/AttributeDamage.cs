using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Damage added to the unit's attacks.
	/// </summary>
	[Serializable]
	public class AttributeDamage : Attribute
	{
		public AttributeDamage()
		{
		}

		public AttributeDamage(float value) : base(value)
		{
		}
	}
}
