using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Above 0, the unit's physical damage cannot be dodged.
	/// </summary>
	[Serializable]
	public class AttributeDamagePhysicalUndodgeable : Attribute
	{
	}
}
