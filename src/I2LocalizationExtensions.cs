using ZenveVik.Utils.I2Localization;

/// <summary>
/// The localization helpers called on the text or the term itself.
/// </summary>
public static class I2LocalizationExtensions
{
	/// <summary>
	/// Fills a localized text, as I2LocalizationManager.Format does.
	/// </summary>
	public static string Format(this string text, params object[] args)
	{
		return I2LocalizationManager.Format(text, args);
	}

	/// <summary>
	/// The term's text in the current language, filled as I2LocalizationManager.TranslateAndFormat does.
	/// </summary>
	public static string TranslateAndFormat(this string term, params object[] args)
	{
		return I2LocalizationManager.TranslateAndFormat(term, args);
	}
}
