/*
 * Holds the product choice screen's texts as public string fields. Each starts as an empty string,
 * so a field that is never assigned reads as empty text rather than null.
 */
namespace fenvavik.iDeskSelectProduct
{
	/// <summary>
	/// Texts of the product choice.
	/// </summary>
	public class iDeskSelectProductLocalization
	{
		public string LocaleAlbumes = "";
		public string LocaleButtonRight1 = "";
		public string LocaleButtonRight2 = "";
		public string LocaleCompositions = "";
		public string LocaleDirectoryTree = "";
		public string LocaleGifts = "";
		public string LocaleFenvavikRights = "";
		public string LocaleInfoPanelContent = "";
		public string LocaleInfoPanelTitle = "";
		public string LocaleTextPendingDownload = "";
		public string LocaleProductPreview = "";
	}
}
