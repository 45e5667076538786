namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A composition (a collage designed in the composer).
	/// </summary>
	public class Composition : Product
	{
	}
}
