using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Above 0, the unit's energetic damage cannot be dodged.
	/// </summary>
	[Serializable]
	public class AttributeDamageEnergeticUndodgeable : Attribute
	{
	}
}
