using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Distance a skill pushes its target back.
	/// </summary>
	[Serializable]
	public class AttributePushBack : Attribute
	{
	}
}
