namespace fenvavik.OrderModel
{
	/// <summary>
	/// One product of an order (a print size, an album, a gift or a composition) with its copies
	/// and the frames (pictures) it uses.
	/// </summary>
	public class Job
	{
		public int JobID;
		public int OrderID;
		public string LocalProductCode;
		public string ProductName;
		public int PrintsRequested;
		public double PrintWidth;
		public double PrintHeight;
		public string PrintAdjust;
		public double UnitPrice;
		public double JobPrice;
		public FramesJob[] FramesJobList;
	}
}
