namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A print size.
	/// </summary>
	public class Print : Product
	{
		/// <summary>Print width (millimetres).</summary>
		public double PrintWidth;
		/// <summary>Print height (millimetres).</summary>
		public double PrintHeight;
		/// <summary>Optimization of the pictures, 0..100 (higher: smaller files).</summary>
		public int NivelOptimizacion;
		/// <summary>Position in the list shown.</summary>
		public int Orden;
		/// <summary>Paper surface, 2..15 (the texts PaperSurface2..PaperSurface15); another is unknown.</summary>
		public int PaperSurface;
	}
}
