namespace fenvavik.OrderModel
{
	/// <summary>
	/// A way the dealer sends an order to the customer.
	/// </summary>
	public class DeliveryMethod
	{
		public int DeliveryMethodID;
		public int DealerID;
		public string DeliveryDescription;
		public double DeliveryCost;
	}
}
