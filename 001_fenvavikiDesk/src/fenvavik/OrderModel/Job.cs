namespace fenvavik.OrderModel
{
	/// <summary>
	/// One product of an order (a print size, an album, a gift or a composition) with its copies
	/// and the frames (pictures) it uses.
	/// </summary>
	public class Job
	{
		/// <summary>Job id within the order.</summary>
		public int JobID;
		/// <summary>Order the job belongs to.</summary>
		public int OrderID;
		/// <summary>Product code (Product.CodigoProducto).</summary>
		public string LocalProductCode;
		/// <summary>Product name shown in the summary.</summary>
		public string ProductName;
		/// <summary>Copies ordered.</summary>
		public int PrintsRequested;
		/// <summary>Print width (millimetres).</summary>
		public double PrintWidth;
		/// <summary>Print height (millimetres).</summary>
		public double PrintHeight;
		/// <summary>Adjust of the pictures to the print: "FILL" or "BESTFIT".</summary>
		public string PrintAdjust;
		/// <summary>Price of one copy.</summary>
		public double UnitPrice;
		/// <summary>Price of the job (all copies).</summary>
		public double JobPrice;
		/// <summary>The frames the job prints.</summary>
		public FramesJob[] FramesJobList;
	}
}
