using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Maximum energetic armour of the unit.
	/// </summary>
	[Serializable]
	public class AttributeArmorEnergeticMax : Attribute
	{
		public AttributeArmorEnergeticMax()
		{
		}

		public AttributeArmorEnergeticMax(float value) : base(value)
		{
		}
	}
}
