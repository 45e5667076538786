namespace fenvavik.OrderModel
{
	/// <summary>
	/// A retail (shop) of a dealer, found by its retail key.
	/// </summary>
	public class Retail
	{
		public int RetailInternalID;
		public string RetailKey;
		public int DealerID;
		public string RetailName;
	}
}
