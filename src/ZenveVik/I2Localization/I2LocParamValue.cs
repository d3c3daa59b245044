using System;

namespace ZenveVik.I2Localization
{
	/// <summary>
	/// One named parameter of a localized text: Value replaces {[Name]} in the term's translation.
	/// </summary>
	[Serializable]
	public struct I2LocParamValue
	{
		public string Name;

		public string Value;
	}
}
