using System;

namespace InspectorAttributes
{
	/// <summary>
	/// Marks the awake level field that level designers set on a placed object, so the inspector
	/// shows it with the level's awake thresholds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class AwakeLevelForLDAttribute : Attribute
	{
	}
}
