using System;

namespace InspectorAttributes
{
	/// <summary>
	/// Puts a field in a named group of the data inspector. The first field of a group gives its
	/// style colour; the following fields of the group only repeat the name, and keep style 0.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class NodeStyleGroupAttribute : Attribute
	{
		public int StyleIndex { get; private set; }

		public string GroupName { get; private set; }

		public float Order { get; private set; }

		public NodeStyleGroupAttribute(string groupName, float order = 0)
			: this(0, groupName, order)
		{
		}

		public NodeStyleGroupAttribute(int styleIndex, string groupName, float order = 0)
		{
			this.StyleIndex = styleIndex;
			this.GroupName = groupName;
			this.Order = order;
		}
	}
}
