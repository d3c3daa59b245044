using System;

namespace Mechanicus.Dungeon.Data.Attributes
{
	/// <summary>
	/// Cognition points the unit gathers when it collects from a source.
	/// </summary>
	[Serializable]
	public class AttributeCognitionPointCollect : Attribute
	{
		public AttributeCognitionPointCollect()
		{
		}

		public AttributeCognitionPointCollect(float value) : base(value)
		{
		}
	}
}
