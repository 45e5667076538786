/*
 * Text fields of the module choice; each starts as an empty string, so one left unset shows a
 * blank caption rather than null.
 */
namespace fenvavik.iDeskSelectModule
{
	/// <summary>
	/// Texts of the module choice.
	/// </summary>
	public class iDeskSelectModuleLocalization
	{
		public string LocaleButtonCopias = "";
		public string LocaleButtonOthers = "";
		public string LocaleFenvavikRights = "";
		public string LocaleLanguageSelection = "";
		public string LocaleButtonLoadAlbum = "";
		public string LocaleButtonLoadOrders = "";
		public string LocaleButtonGoBack = "";
		public string LocaleNewOrder = "";
		public string LocaleInfo_NewCopies = "";
		public string LocaleInfo_NewCoposition = "";
		public string LocaleInfo_OpenOrder = "";
		public string LocaleInfo_BrowseOrders = "";
		public string LocaleInfo_GoBack = "";
		/// <summary>
		/// Shown under the title; the module choice reads no other LocaleInfo_ text.
		/// </summary>
		public string LocaleInfo_SelectModule = "";
	}
}
