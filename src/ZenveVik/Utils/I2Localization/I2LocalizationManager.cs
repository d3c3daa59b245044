using System;
using I2.Loc;
using UnityEngine;

namespace ZenveVik.Utils.I2Localization
{
	public static class I2LocalizationManager
	{
		/// <summary>
		/// Fills a text: its {[NAME]} parameters from the global parameter sources, then its {0}, {1}…
		/// from args. A null text (a term the language source lacks) gives an empty string; a text that
		/// does not take the args comes back with only its parameters filled.
		/// </summary>
		public static string Format(string text, params object[] args)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			LocalizationManager.ApplyLocalizationParams(ref text);

			// Without args the text is left as written, so a brace in a translation needs no escaping.
			if (args == null || args.Length == 0)
			{
				return text;
			}

			try
			{
				return string.Format(text, args);
			}
			catch (FormatException exception)
			{
				Debug.LogError("I2LocalizationManager: cannot format \"" + text + "\": " + exception.Message);
				return text;
			}
		}

		/// <summary>
		/// The term's text in the current language, filled as Format does. An empty term, or one the
		/// language source lacks, gives an empty string.
		/// </summary>
		public static string TranslateAndFormat(string term, params object[] args)
		{
			if (string.IsNullOrEmpty(term))
			{
				return string.Empty;
			}

			return Format(LocalizationManager.GetTranslation(term), args);
		}
	}
}
