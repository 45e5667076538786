/*
 * Holds the texts of the picture folder screen as public string fields, one for each button, panel
 * title, window title or message. Each field starts as an empty string, so a text that is never
 * set reads as empty rather than null.
 */
namespace fenvavik.SelectFolder
{
	/// <summary>
	/// Texts of the picture folder screen.
	/// </summary>
	public class SelectFolderLocalization
	{
		public string LocaleButtonLeft1 = "";
		public string LocaleButtonLeft2 = "";
		public string LocaleButtonLeft3 = "";
		public string LocaleButtonRight1 = "";
		public string LocaleButtonRight2 = "";
		public string LocaleDesktop = "";
		public string LocaleDirectoryTree = "";
		public string LocaleFenvavikRights = "";
		public string LocaleInfoPanelContent = "";
		public string LocaleInfoPanelTitle = "";
		public string LocaleMyPC = "";
		public string LocaleSelectedPictures = "";
		public string LocaleWindowTitle = "";
		public string LocaleCargando = "";
		public string LocaleMyDocuments = "";
		public string LocalePanelInfoTitle = "";
		public string LocalePanelSelectedImagesTitle = "";
		public string LocalePanelCurrentImagesTitle = "";
		public string LocalePanelBorwseImagesTitle = "";
		public string LocaleAllImagesInvalid = "";
		public string LocaleAnyImagesInvalid = "";
	}
}
