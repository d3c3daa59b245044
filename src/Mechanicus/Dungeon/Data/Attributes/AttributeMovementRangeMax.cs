using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Maximum distance the unit may move in a turn.
	/// </summary>
	[Serializable]
	public class AttributeMovementRangeMax : Attribute
	{
		public AttributeMovementRangeMax()
		{
		}

		public AttributeMovementRangeMax(float value) : base(value)
		{
		}
	}
}
