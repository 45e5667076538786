namespace fenvavik.OrderModel
{
	/// <summary>
	/// A retail (shop) of a dealer, found by its retail key.
	/// </summary>
	public class Retail
	{
		/// <summary>Internal id.</summary>
		public int RetailInternalID;
		/// <summary>Retail key (the configuration's RetailKey).</summary>
		public string RetailKey;
		/// <summary>Dealer of the retail.</summary>
		public int DealerID;
		/// <summary>Name.</summary>
		public string RetailName;
	}
}
