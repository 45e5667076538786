namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A gift (a mug, a T-shirt... designed in the gift editor).
	/// </summary>
	public class Gift : Product
	{
	}
}
