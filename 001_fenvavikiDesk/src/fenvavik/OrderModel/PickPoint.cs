namespace fenvavik.OrderModel
{
	/// <summary>
	/// A place where the customer picks the order up.
	/// </summary>
	public class PickPoint
	{
		public int PickPointID;
		public int DealerID;
		public string PickPointName;
		public string PickPointAddress;
		public double PickPointCost;
	}
}
