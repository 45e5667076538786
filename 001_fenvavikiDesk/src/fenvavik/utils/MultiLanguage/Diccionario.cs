using System;
using System.Collections;
using System.Xml;

namespace fenvavik.utils.MultiLanguage
{
	/// <summary>
	/// Dictionary of translated texts read from a localization XML file:
	/// &lt;Localization&gt; holds &lt;Language langCode="…" name="…"/&gt; elements and
	/// &lt;Section name="…"&gt; elements whose &lt;Text key="…" es-ES="…" en-GB="…"/&gt;
	/// carry one attribute per language code.
	/// </summary>
	public class Diccionario
	{
		private Hashtable m_htTexts = new Hashtable();
		private ArrayList m_alLanguages = new ArrayList();
		private string m_sLangCode = "";

		/// <summary>
		/// Loads the texts of every section of the file.
		/// </summary>
		public void Load(string file)
		{
			Load(file, null);
		}

		/// <summary>
		/// Loads the languages of the file and the texts of one section (all when section is null).
		/// The first language of the file becomes the current one if none is set.
		/// </summary>
		public void Load(string file, string section)
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(file);

			foreach (XmlElement oLang in oDoc.DocumentElement.SelectNodes("Language"))
			{
				LanguageDescription oDesc = new LanguageDescription();
				oDesc.langCode = oLang.GetAttribute("langCode");
				oDesc.name = oLang.GetAttribute("name");
				m_alLanguages.Add(oDesc);
			}
			if (m_sLangCode == "" && m_alLanguages.Count > 0)
				m_sLangCode = ((LanguageDescription)m_alLanguages[0]).langCode;

			string sPath = "Section/Text";
			if (section != null)
				sPath = String.Format("Section[@name='{0}']/Text", section);
			foreach (XmlElement oText in oDoc.DocumentElement.SelectNodes(sPath))
				m_htTexts[oText.GetAttribute("key")] = oText;
		}

		/// <summary>
		/// Sets the current language code (e.g. "en-GB").
		/// </summary>
		public void SetLang(string code)
		{
			m_sLangCode = code;
		}

		/// <summary>
		/// Code of the current language.
		/// </summary>
		public string LangCode
		{
			get { return m_sLangCode; }
		}

		/// <summary>
		/// Languages listed in the file.
		/// </summary>
		public LanguageDescription[] Languages
		{
			get { return (LanguageDescription[])m_alLanguages.ToArray(typeof(LanguageDescription)); }
		}

		/// <summary>
		/// The text of a key in the current language; throws when the key or its translation is missing.
		/// </summary>
		public string Literal(string key)
		{
			XmlElement oText = (XmlElement)m_htTexts[key];
			if (oText == null || !oText.HasAttribute(m_sLangCode))
				throw new ArgumentException(String.Format("Literal '{0}' not defined for '{1}'", key, m_sLangCode));
			return oText.GetAttribute(m_sLangCode);
		}
	}
}
