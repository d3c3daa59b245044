using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Chance in percent that the unit dodges an attack.
	/// </summary>
	[Serializable]
	public class AttributeDodge : Attribute
	{
		public AttributeDodge()
		{
		}

		public AttributeDodge(float value) : base(value)
		{
		}
	}
}
