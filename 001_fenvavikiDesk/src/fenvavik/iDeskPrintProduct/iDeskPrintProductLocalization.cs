/*
 * Public text fields for the print size screen, copied onto its controls when that screen's
 * Locales property is set.
 */
namespace fenvavik.iDeskPrintProduct
{
	/// <summary>
	/// Texts of the print size screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskPrintProductLocalization
	{
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleFenvavikRights;
		public string LocalePrintMargin, LocalePrintType, LocaleProducts, LocaleSelectProduct;
		public string LocaleUserInfo_Default, LocaleUserInfo_PrintMargin, LocaleUserInfo_PrintType, LocaleUserInfo_Products;
		/// <summary>
		/// Surface 2 is named with LocalePaperMate and each higher surface up to 15 with the next
		/// name here, through LocalePaperSinplastificar; any other surface gets LocalePaperOtro.
		/// </summary>
		public string LocalePaperMate, LocalePaperSemimate, LocalePaperBrillo, LocalePaperSmoothluster, LocalePaperUltrasmoothhiluster,
			LocalePaperFinegrainedluster, LocalePaperSeda, LocalePaperLuster, LocalePaperDeepmate, LocalePaperHighgloss,
			LocalePaperMateseda, LocalePaperMetalico, LocalePaperDuratrans, LocalePaperSinplastificar, LocalePaperOtro;
		public string LocalePaperNoMargin, LocalePaperMargin;
	}
}
