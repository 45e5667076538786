namespace fenvavik.ProductModel
{
	/// <summary>
	/// Kinds of work (Product.iWorkType).
	/// </summary>
	public enum enumWorkTypes
	{
		/// <summary>Prints of pictures from the computer.</summary>
		PRINTFROMPC = 1,
		/// <summary>Album.</summary>
		ALBUM = 2,
		/// <summary>Gift.</summary>
		GIFT = 3,
		/// <summary>Composition.</summary>
		COMPOSER = 4
	}
}
