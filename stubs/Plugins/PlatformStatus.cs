// Stand-in for the PlatformStatus native plugin (the device's language and country): read from this
// machine's culture. Language is the two-letter code ("en", "ja"); the culture-neutral invariant
// culture counts as English. Country is the two-letter region ("US", "JP"), "" when the culture names
// none.
using System.Globalization;

public static class PlatformStatus
{
	public static string CurrentLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		if (culture.Name == "")
			return "en";
		return culture.TwoLetterISOLanguageName;
	}

	public static string CountryCode()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		if (culture.IsNeutralCulture || culture.Name == "")
			return "";
		return new RegionInfo(culture.Name).TwoLetterISORegionName;
	}
}
