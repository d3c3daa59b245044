using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Chance in percent that an attack is critical.
	/// </summary>
	[Serializable]
	public class AttributeCritical : Attribute
	{
		public AttributeCritical()
		{
		}

		public AttributeCritical(float value) : base(value)
		{
		}
	}
}
