using System.Collections;
using System.Xml.Serialization;

namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A product of the catalogue (a print size, an album, a gift or a composition).
	/// </summary>
	public class Product
	{
		public int IDProducto;
		public string CodigoProducto;
		public string ProductName;
		public string ProductDescription;
		public int iWorkType;
		public double Width;
		public double Height;
		public int MinDPI;
		public string Path;
		public string PathMiniatura;
		public int IdFolder;
		public bool ToDownload;
		public string LangCode;
		[XmlIgnore]
		public Hashtable LangsHash;
	}
}
