namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// An album (a book of pages designed in the album editor).
	/// </summary>
	public class Album : Product
	{
	}
}
