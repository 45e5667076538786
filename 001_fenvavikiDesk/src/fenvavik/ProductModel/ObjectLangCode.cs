namespace fenvavik.ProductModel
{
	/// <summary>
	/// The texts of a product or collection in one language (Catalogo\ProductsLangCodes.xml,
	/// Catalogo\FolderStructsLangCodes.xml).
	/// </summary>
	public class ObjectLangCode
	{
		/// <summary>Product (IDProducto) or collection (IdFolder).</summary>
		public int IDObject;
		/// <summary>Language code.</summary>
		public string LangCode;
		/// <summary>Name.</summary>
		public string Name;
		/// <summary>Description.</summary>
		public string Description;
	}
}
