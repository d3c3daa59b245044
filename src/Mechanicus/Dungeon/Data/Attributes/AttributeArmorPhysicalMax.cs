using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Maximum physical armour of the unit.
	/// </summary>
	[Serializable]
	public class AttributeArmorPhysicalMax : Attribute
	{
		public AttributeArmorPhysicalMax()
		{
		}

		public AttributeArmorPhysicalMax(float value) : base(value)
		{
		}
	}
}
