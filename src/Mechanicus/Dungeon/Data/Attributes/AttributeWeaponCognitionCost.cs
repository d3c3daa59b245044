using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Change to the cognition cost of the unit's weapon skills.
	/// </summary>
	[Serializable]
	public class AttributeWeaponCognitionCost : Attribute
	{
	}
}
