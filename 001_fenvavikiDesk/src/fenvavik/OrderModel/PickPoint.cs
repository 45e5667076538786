namespace fenvavik.OrderModel
{
	/// <summary>
	/// A place where the customer picks the order up.
	/// </summary>
	public class PickPoint
	{
		/// <summary>Id.</summary>
		public int PickPointID;
		/// <summary>Dealer.</summary>
		public int DealerID;
		/// <summary>Name shown.</summary>
		public string PickPointName;
		/// <summary>Address.</summary>
		public string PickPointAddress;
		/// <summary>Cost added to the order.</summary>
		public double PickPointCost;
	}
}
