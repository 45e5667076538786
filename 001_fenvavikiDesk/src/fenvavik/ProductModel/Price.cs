namespace fenvavik.ProductModel
{
	/// <summary>
	/// How a price tier is charged.
	/// </summary>
	public enum enumBilling
	{
		TRAMOS = 0,
		UNIT = 1,
		JOB = 2
	}

	/// <summary>
	/// A price tier of a product: the price from PriceFrom to PriceTo copies.
	/// </summary>
	public class Price
	{
		public int PriceID;
		public int PriceFrom;
		public int PriceTo;
		public string PriceValue;
		public double PriceNumericalValue;
		public enumBilling BillingMode;
	}
}
