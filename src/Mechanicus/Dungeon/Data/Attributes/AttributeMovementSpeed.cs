using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Speed at which the unit's model moves across the map.
	/// </summary>
	[Serializable]
	public class AttributeMovementSpeed : Attribute
	{
		public AttributeMovementSpeed()
		{
		}

		public AttributeMovementSpeed(float value) : base(value)
		{
		}
	}
}
