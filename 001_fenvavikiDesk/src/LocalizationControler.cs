/*
 * Loads a Diccionario from a file, selects a language, and returns literals for keys in whichever
 * language was set last.
 */
using System.Windows.Forms;
using fenvavik.utils.MultiLanguage;

namespace fenvavik.iDesk
{
	public class LocalizationControler
	{
		public LocalizationControler(string file,string langCode)
		{
			mDicc = new fenvavik.utils.MultiLanguage.Diccionario();
			mDicc.Load(file);
			mDicc.SetLang(langCode);	
		} 

		public string LangCode
		{
			set
			{
				mDicc.SetLang(value);
			}
		}

		public string getLiteral( string key )
		{
			try
			{
				return mDicc.Literal(key);

			}
			catch
			{
				// Any exception from the lookup ends here instead.
				return "not defined";
			}
		}
		private fenvavik.utils.MultiLanguage.Diccionario mDicc;
		
	}
}
