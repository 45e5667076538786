namespace fenvavik.iDeskMoreProducts
{
	/// <summary>
	/// Texts of the "more products" screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskMoreProductsLocalization
	{
		public string FormTitle, AddProductTitle, EndOrderTitle, ProductListTitle;
		public string Info_AddProduct, Info_EndOrder, Info_ProductList, DefaultInfo;
		public string GoBack, FenvavikRight;
		public string ProductListQuantity, ProductListDescription, ProductListSubtotal, ProductListTotal, ProductListFooterTotal, ProductListFooterCaption;
		public string Error_CannotAddCopies;
	}
}
