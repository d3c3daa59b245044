using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Number of items a consumable skill takes from its equipment's stock on each use.
	/// </summary>
	[Serializable]
	public class AttributeConsumableUseItem : Attribute
	{
	}
}
