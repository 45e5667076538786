using System.Collections;

namespace fenvavik.ProductModel
{
	/// <summary>
	/// A collection of the catalogue: a folder grouping products of a kind.
	/// </summary>
	public class FolderStruct
	{
		/// <summary>Id.</summary>
		public int IdFolder;
		/// <summary>Name.</summary>
		public string FolderName;
		/// <summary>Current language code (upper case).</summary>
		public string LangCode;
		/// <summary>Texts per language: ObjectLangCode by upper-case language code.</summary>
		public Hashtable LangsHash;
	}
}
