/// <summary>
/// A language's own name for itself plus the string ID of its name in the current language.
/// </summary>
public class LanguageInfoClass
{
	public Language language;
	public string nativeString;
	public string stringID;

	public LanguageInfoClass(Language language, string nativeString, string stringID)
	{
		this.language = language;
		this.nativeString = nativeString;
		this.stringID = stringID;
	}

	/// <summary>
	/// The name in the current language followed by the native name, e.g. "French (Français)".
	/// </summary>
	public string GetFancyDualString()
	{
		return LanguageManager.GetString(stringID) + " (" + nativeString + ")";
	}
}
