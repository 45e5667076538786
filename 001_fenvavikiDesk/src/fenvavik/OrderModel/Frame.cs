namespace fenvavik.OrderModel
{
	/// <summary>
	/// A picture of an order (a file in the order folder).
	/// </summary>
	public class Frame
	{
		public int FrameID;
		public int OrderID;
		public string ImageID;
	}
}
