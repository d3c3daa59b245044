using System;

namespace ZenveVik.Utils.I2Localization
{
	/// <summary>
	/// Marks a string as a localization term, so the inspector offers the terms of the language
	/// source; a filter keeps only the terms that contain it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class I2LocTermsPopupAttribute : Attribute
	{
		public string Filter { get; private set; }
		public string Group { get; private set; }

		public I2LocTermsPopupAttribute(string filter = "")
		{
			this.Filter = filter;
		}

		/// <summary>
		/// With the inspector group the popup is shown in.
		/// </summary>
		public I2LocTermsPopupAttribute(string filter, string group) : this(filter)
		{
			this.Group = group;
		}
	}
}
