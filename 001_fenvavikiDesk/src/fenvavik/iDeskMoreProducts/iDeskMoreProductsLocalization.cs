namespace fenvavik.iDeskMoreProducts
{
	/// <summary>
	/// Texts of the "more products" screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskMoreProductsLocalization
	{
		/// <summary>Screen title, button titles and list title.</summary>
		public string FormTitle, AddProductTitle, EndOrderTitle, ProductListTitle;
		/// <summary>Help texts of the buttons, of the list and of the screen.</summary>
		public string Info_AddProduct, Info_EndOrder, Info_ProductList, DefaultInfo;
		/// <summary>"Back" text and rights line.</summary>
		public string GoBack, FenvavikRight;
		/// <summary>Column headers and footer of the product list.</summary>
		public string ProductListQuantity, ProductListDescription, ProductListSubtotal, ProductListTotal, ProductListFooterTotal, ProductListFooterCaption;
		/// <summary>Message when no more copies can be added.</summary>
		public string Error_CannotAddCopies;
	}
}
