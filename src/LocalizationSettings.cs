/// <summary>
/// Holds the Resources folder, default file name and fallback language code.
/// </summary>
public class LocalizationSettings
{
	public static string GENERAL_PATH = "Localization/";
	public static string DEFAULT_LANG_FILE = "Default";
	public static string DEFAULT_LANGUAGE = "en";
}
