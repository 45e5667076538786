using System.Collections;
using System.Xml.Serialization;

namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A product of the catalogue (a print size, an album, a gift or a composition).
	/// </summary>
	public class Product
	{
		/// <summary>Product id.</summary>
		public int IDProducto;
		/// <summary>Product code (key of the prices).</summary>
		public string CodigoProducto;
		/// <summary>Name.</summary>
		public string ProductName;
		/// <summary>Description.</summary>
		public string ProductDescription;
		/// <summary>Kind: 1 print, 2 album, 3 gift, 4 composition (enumWorkTypes).</summary>
		public int iWorkType;
		/// <summary>Width in millimetres.</summary>
		public double Width;
		/// <summary>Height in millimetres.</summary>
		public double Height;
		/// <summary>Lowest resolution a picture must have.</summary>
		public int MinDPI;
		/// <summary>Template file (relative to Catalogo until loaded).</summary>
		public string Path;
		/// <summary>Thumbnail file (relative to Catalogo until loaded).</summary>
		public string PathMiniatura;
		/// <summary>Collection (FolderStruct) of the product.</summary>
		public int IdFolder;
		/// <summary>True while the template has still to be downloaded.</summary>
		public bool ToDownload;
		/// <summary>Current language code (upper case).</summary>
		public string LangCode;
		/// <summary>Texts per language: ObjectLangCode by upper-case language code.</summary>
		[XmlIgnore]
		public Hashtable LangsHash;
	}
}
