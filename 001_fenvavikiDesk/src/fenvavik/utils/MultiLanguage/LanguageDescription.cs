namespace fenvavik.utils.MultiLanguage
{
	/// <summary>
	/// A language offered by the localization file.
	/// </summary>
	public class LanguageDescription
	{
		/// <summary>Language code, e.g. "es-ES".</summary>
		public string langCode;
		/// <summary>Name of the language shown to the user.</summary>
		public string name;
	}
}
