using System;
using System.Globalization;
using UnityEngine;

namespace Mechanicus
{
	/// <summary>
	/// What the game needs to know about the machine it runs on beyond what Application tells.
	/// </summary>
	public static class ApplicationExtensions
	{
		/// <summary>
		/// Regions whose keyboards are laid out AZERTY.
		/// </summary>
		private static readonly string[] AZERTY_CULTURES = { "fr-FR", "fr-BE", "nl-BE", "fr-MC" };

		/// <summary>
		/// Whether the keyboard is most likely AZERTY, so that the keys shown to the player (the
		/// first letters of the top row) are swapped: from the user's region, or, when the region is
		/// not known, from a French system.
		/// </summary>
		public static bool IsAzerty()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			if (culture != null && !string.IsNullOrEmpty(culture.Name))
			{
				foreach (string azerty in AZERTY_CULTURES)
				{
					if (string.Equals(culture.Name, azerty, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}

				if (culture.Name.Contains("-"))
				{
					return false;
				}
			}

			return Application.systemLanguage == SystemLanguage.French;
		}
	}
}
