using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Armour points the unit's attacks ignore.
	/// </summary>
	[Serializable]
	public class AttributePiercing : Attribute
	{
		public AttributePiercing()
		{
		}

		public AttributePiercing(float value) : base(value)
		{
		}
	}
}
