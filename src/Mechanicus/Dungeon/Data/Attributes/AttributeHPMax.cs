using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Maximum health of the unit.
	/// </summary>
	[Serializable]
	public class AttributeHPMax : Attribute
	{
		public AttributeHPMax()
		{
		}

		public AttributeHPMax(float value) : base(value)
		{
		}
	}
}
