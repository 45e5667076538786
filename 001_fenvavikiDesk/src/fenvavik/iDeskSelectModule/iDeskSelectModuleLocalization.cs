namespace fenvavik.iDeskSelectModule
{
	/// <summary>
	/// Texts of the module choice.
	/// </summary>
	public class iDeskSelectModuleLocalization
	{
		/// <summary>Prints button.</summary>
		public string LocaleButtonCopias = "";
		/// <summary>Albums, gifts and compositions button.</summary>
		public string LocaleButtonOthers = "";
		/// <summary>Rights line at the foot.</summary>
		public string LocaleFenvavikRights = "";
		/// <summary>Title of the language list.</summary>
		public string LocaleLanguageSelection = "";
		/// <summary>Open a saved project button.</summary>
		public string LocaleButtonLoadAlbum = "";
		/// <summary>Order queue button.</summary>
		public string LocaleButtonLoadOrders = "";
		/// <summary>Back button.</summary>
		public string LocaleButtonGoBack = "";
		/// <summary>Title of the screen.</summary>
		public string LocaleNewOrder = "";
		/// <summary>Help of the prints button.</summary>
		public string LocaleInfo_NewCopies = "";
		/// <summary>Help of the albums button.</summary>
		public string LocaleInfo_NewCoposition = "";
		/// <summary>Help of the open project button.</summary>
		public string LocaleInfo_OpenOrder = "";
		/// <summary>Help of the order queue button.</summary>
		public string LocaleInfo_BrowseOrders = "";
		/// <summary>Help of the back button.</summary>
		public string LocaleInfo_GoBack = "";
		/// <summary>Help of the screen.</summary>
		public string LocaleInfo_SelectModule = "";
	}
}
