namespace fenvavik.utils.MultiLanguage
{
	/// <summary>
	/// A language offered by the localization file.
	/// </summary>
	public class LanguageDescription
	{
		public string langCode;
		public string name;
	}
}
