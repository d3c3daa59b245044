using System.Collections.Generic;
using System.Globalization;
using I2.Loc;
using ZenveVik.Utils.I2Localization;

namespace ZenveVik.I2Localization
{
	public static class LocalizableExtensions
	{
		/// <summary>
		/// Suffix of the term that holds the plural form of a text; a term without one is used for
		/// every count.
		/// </summary>
		public const string PLURAL_TERM_SUFFIX = "_Plural";

		/// <summary>
		/// The item's term in the current language with each {[Name]} replaced by its parameter value
		/// (a parameter with no value leaves its placeholder empty), then the global parameters filled.
		/// When the value used for the plural is a number other than 1 and -1, the plural term is
		/// taken. A term the language source lacks gives an empty string.
		/// </summary>
		public static string Translate(this ILocalizable localizable)
		{
			// The items only settle the plural value while their parameters are enumerated, so the
			// value is cleared and the parameters read in full before the term is chosen.
			localizable.ValueUseForPlural = null;
			List<I2LocParamValue> parameters = new List<I2LocParamValue>();
			IEnumerable<I2LocParamValue> localizableParams = localizable.GetParams();
			if (localizableParams != null)
			{
				parameters.AddRange(localizableParams);
			}

			string term = localizable.GetTerm();
			if (string.IsNullOrEmpty(term))
			{
				return string.Empty;
			}

			string translation = null;
			if (IsPlural(localizable.ValueUseForPlural))
			{
				translation = LocalizationManager.GetTranslation(term + PLURAL_TERM_SUFFIX);
			}
			if (translation == null)
			{
				translation = LocalizationManager.GetTranslation(term);
			}
			if (translation == null)
			{
				return string.Empty;
			}

			foreach (I2LocParamValue parameter in parameters)
			{
				if (string.IsNullOrEmpty(parameter.Name))
				{
					continue;
				}
				translation = translation.Replace("{[" + parameter.Name + "]}", parameter.Value ?? string.Empty);
			}

			return I2LocalizationManager.Format(translation);
		}

		private static bool IsPlural(string valueUsedForPlural)
		{
			// The values are written with ToString, so they are read back in the current culture.
			float count;
			if (string.IsNullOrEmpty(valueUsedForPlural)
				|| !float.TryParse(valueUsedForPlural, NumberStyles.Float, CultureInfo.CurrentCulture, out count))
			{
				return false;
			}
			return count != 1f && count != -1f;
		}
	}
}
