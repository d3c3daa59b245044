using System;

namespace InspectorAttributes
{
	/// <summary>
	/// Colours a field, or every field of a class, in the data inspector with one of the style
	/// colours; 0 is the default style.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class NodeStyleAttribute : Attribute
	{
		public int StyleIndex { get; private set; }

		public NodeStyleAttribute()
		{
		}

		public NodeStyleAttribute(int styleIndex)
		{
			this.StyleIndex = styleIndex;
		}
	}
}
