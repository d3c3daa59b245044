using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Range added to the unit's skills.
	/// </summary>
	[Serializable]
	public class AttributeRange : Attribute
	{
	}
}
