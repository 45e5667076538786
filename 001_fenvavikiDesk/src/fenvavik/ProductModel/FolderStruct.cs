using System.Collections;

namespace fenvavik.ProductModel
{
	/// <summary>
	/// A collection of the catalogue: a folder grouping products of a kind.
	/// </summary>
	public class FolderStruct
	{
		public int IdFolder;
		public string FolderName;
		public string LangCode;
		public Hashtable LangsHash;
	}
}
