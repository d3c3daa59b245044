using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Radius of the unit's noosphere.
	/// </summary>
	[Serializable]
	public class AttributeNoosphereRadius : Attribute
	{
		public AttributeNoosphereRadius()
		{
		}

		public AttributeNoosphereRadius(float value) : base(value)
		{
		}
	}
}
