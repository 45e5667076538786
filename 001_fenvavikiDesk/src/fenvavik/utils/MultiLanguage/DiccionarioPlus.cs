using System;

namespace fenvavik.utils.MultiLanguage
{
	/// <summary>
	/// Translator of one section of the localization file, with {n} placeholders
	/// formatted from the arguments. A missing key gives the key itself.
	/// </summary>
	public class DiccionarioPlus
	{
		private string m_sSection;
		private Diccionario m_oDicc = new Diccionario();

		/// <summary>
		/// An empty translator for the given section.
		/// </summary>
		public DiccionarioPlus(string section)
		{
			m_sSection = section;
		}

		/// <summary>
		/// Loads this translator's section of the file into a new translator and returns it.
		/// </summary>
		public DiccionarioPlus LoadSection(string xmlFile)
		{
			DiccionarioPlus oDicc = new DiccionarioPlus(m_sSection);
			oDicc.m_oDicc.Load(xmlFile, m_sSection);
			return oDicc;
		}

		/// <summary>
		/// The text of the key in the current language, formatted with the arguments when any are given.
		/// </summary>
		public string Literal(string key, params object[] args)
		{
			string sText;
			try
			{
				sText = m_oDicc.Literal(key);
			}
			catch (ArgumentException)
			{
				return key;
			}
			if (args == null || args.Length == 0)
				return sText;
			return String.Format(sText, args);
		}

		/// <summary>
		/// Switches the current language.
		/// </summary>
		public void SetLang(string langCode)
		{
			m_oDicc.SetLang(langCode);
		}

		/// <summary>
		/// Code of the current language, e.g. "es-ES".
		/// </summary>
		public string SelectedLangCode
		{
			get { return m_oDicc.LangCode; }
		}

		/// <summary>
		/// The languages of the file.
		/// </summary>
		public LanguageDescription[] AvailableLanguages
		{
			get { return m_oDicc.Languages; }
		}
	}
}
