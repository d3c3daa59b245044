using System;

namespace Mechanicus
{
	/// <summary>
	/// Marks a string as the path of a sound event ("event:/..."), so the inspector offers the
	/// events of the sound banks instead of a plain text field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class FmodOdinEventRefAttribute : Attribute
	{
		public FmodOdinEventRefAttribute()
		{
		}
	}
}
