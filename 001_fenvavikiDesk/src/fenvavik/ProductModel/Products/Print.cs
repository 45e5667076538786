namespace fenvavik.ProductModel.Products
{
	/// <summary>
	/// A print size.
	/// </summary>
	public class Print : Product
	{
		public double PrintWidth;
		public double PrintHeight;
		public int NivelOptimizacion;
		public int Orden;
		public int PaperSurface;
	}
}
