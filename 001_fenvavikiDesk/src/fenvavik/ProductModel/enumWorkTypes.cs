namespace fenvavik.ProductModel
{
	/// <summary>
	/// Kinds of work (Product.iWorkType).
	/// </summary>
	public enum enumWorkTypes
	{
		PRINTFROMPC = 1,
		ALBUM = 2,
		GIFT = 3,
		COMPOSER = 4
	}
}
