/*
 * Holds the texts iDeskDownloadCatalog reads for its title, status line, log headers, Continue
 * button and product kinds. Each defaults to empty, so a text that is never set shows blank rather
 * than null.
 */
namespace fenvavik.Catalog
{
	/// <summary>
	/// Texts of the catalogue download dialog.
	/// </summary>
	public class iDeskDownloadCatalogLocalization
	{
		public string localeFormTitle = "";
		/// <summary>
		/// The four kind titles stand for iWorkType 2, 1, 3 and 4, in the order listed here.
		/// </summary>
		public string localeAlbumTitle = "";
		public string localePrintTitle = "";
		public string localeGiftTitle = "";
		public string localeCompositionTitle = "";
		public string localeUnknown = "";
		public string localeProduct = "";
		public string localeUpdating = "";
		public string localeContinue = "";
		public string localeProgressProduct = "";
		public string localeProgressDownload = "";
		public string localeInit = "";
		public string localeMessageNoConnection = "";
		public string localeCaptionNoConnection = "";
		public string localeShowProgress = "";
		public string localeShowLog = "";
		public string localeMessageDownloadError = "";
		public string localeLogHeaderOK = "";
		public string localeLogHeaderName = "";
	}
}
