namespace fenvavik.OrderModel
{
	/// <summary>
	/// A picture of an order (a file in the order folder).
	/// </summary>
	public class Frame
	{
		/// <summary>Frame id within the order.</summary>
		public int FrameID;
		/// <summary>Order the frame belongs to.</summary>
		public int OrderID;
		/// <summary>File name of the picture in the order folder.</summary>
		public string ImageID;
	}
}
