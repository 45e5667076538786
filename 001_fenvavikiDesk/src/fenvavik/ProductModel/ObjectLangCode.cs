namespace fenvavik.ProductModel
{
	/// <summary>
	/// The texts of a product or collection in one language (Catalogo\ProductsLangCodes.xml,
	/// Catalogo\FolderStructsLangCodes.xml).
	/// </summary>
	public class ObjectLangCode
	{
		public int IDObject;
		public string LangCode;
		public string Name;
		public string Description;
	}
}
