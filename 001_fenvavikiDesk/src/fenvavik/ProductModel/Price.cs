namespace fenvavik.ProductModel
{
	/// <summary>
	/// How a price tier is charged.
	/// </summary>
	public enum enumBilling
	{
		/// <summary>Mandatory tiers: copies are ordered in multiples of the tier.</summary>
		TRAMOS = 0,
		/// <summary>Price of each copy.</summary>
		UNIT = 1,
		/// <summary>Price of the whole job.</summary>
		JOB = 2
	}

	/// <summary>
	/// A price tier of a product: the price from PriceFrom to PriceTo copies.
	/// </summary>
	public class Price
	{
		/// <summary>Id.</summary>
		public int PriceID;
		/// <summary>Fewest copies of the tier.</summary>
		public int PriceFrom;
		/// <summary>Most copies of the tier.</summary>
		public int PriceTo;
		/// <summary>Price as text.</summary>
		public string PriceValue;
		/// <summary>Price.</summary>
		public double PriceNumericalValue;
		/// <summary>How the tier is charged.</summary>
		public enumBilling BillingMode;
	}
}
