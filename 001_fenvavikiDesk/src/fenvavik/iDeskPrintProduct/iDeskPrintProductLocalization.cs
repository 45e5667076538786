namespace fenvavik.iDeskPrintProduct
{
	/// <summary>
	/// Texts of the print size screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskPrintProductLocalization
	{
		/// <summary>Texts of the buttons (accept, cancel) and rights line.</summary>
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleFenvavikRights;
		/// <summary>Titles of the margin, paper type and size lists, and the "choose a size" text.</summary>
		public string LocalePrintMargin, LocalePrintType, LocaleProducts, LocaleSelectProduct;
		/// <summary>Help texts of the screen and of each list.</summary>
		public string LocaleUserInfo_Default, LocaleUserInfo_PrintMargin, LocaleUserInfo_PrintType, LocaleUserInfo_Products;
		/// <summary>Names of the paper surfaces.</summary>
		public string LocalePaperMate, LocalePaperSemimate, LocalePaperBrillo, LocalePaperSmoothluster, LocalePaperUltrasmoothhiluster,
			LocalePaperFinegrainedluster, LocalePaperSeda, LocalePaperLuster, LocalePaperDeepmate, LocalePaperHighgloss,
			LocalePaperMateseda, LocalePaperMetalico, LocalePaperDuratrans, LocalePaperSinplastificar, LocalePaperOtro;
		/// <summary>Names of the two adjusts: without margin (FILL) and with margin (BESTFIT).</summary>
		public string LocalePaperNoMargin, LocalePaperMargin;
	}
}
