namespace fenvavik.OrderModel
{
	/// <summary>
	/// A way the dealer sends an order to the customer.
	/// </summary>
	public class DeliveryMethod
	{
		/// <summary>Id.</summary>
		public int DeliveryMethodID;
		/// <summary>Dealer.</summary>
		public int DealerID;
		/// <summary>Name shown.</summary>
		public string DeliveryDescription;
		/// <summary>Cost added to the order.</summary>
		public double DeliveryCost;
	}
}
