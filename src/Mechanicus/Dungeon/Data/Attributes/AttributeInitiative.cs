using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Initiative deciding the unit's place in the turn order.
	/// </summary>
	[Serializable]
	public class AttributeInitiative : Attribute
	{
		public AttributeInitiative()
		{
		}

		public AttributeInitiative(float value) : base(value)
		{
		}
	}
}
