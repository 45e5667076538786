namespace fenvavik.ProductModel
{
	/// <summary>
	/// A way a picture is fitted to a print ("FILL" or "BESTFIT"; also the translation key).
	/// </summary>
	public class ProductAdjust
	{
		public string Adjust;

		/// <summary>
		/// The adjust named.
		/// </summary>
		public ProductAdjust(string adjust)
		{
			Adjust = adjust;
		}
	}
}
