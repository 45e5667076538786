namespace fenvavik.iDeskSelectProduct
{
	/// <summary>
	/// Texts of the product choice.
	/// </summary>
	public class iDeskSelectProductLocalization
	{
		/// <summary>Node of the albums.</summary>
		public string LocaleAlbumes = "";
		/// <summary>Continue button.</summary>
		public string LocaleButtonRight1 = "";
		/// <summary>Back button.</summary>
		public string LocaleButtonRight2 = "";
		/// <summary>Node of the compositions.</summary>
		public string LocaleCompositions = "";
		/// <summary>Title of the product tree.</summary>
		public string LocaleDirectoryTree = "";
		/// <summary>Node of the gifts.</summary>
		public string LocaleGifts = "";
		/// <summary>Rights line at the foot.</summary>
		public string LocaleFenvavikRights = "";
		/// <summary>Help text.</summary>
		public string LocaleInfoPanelContent = "";
		/// <summary>Title of the help.</summary>
		public string LocaleInfoPanelTitle = "";
		/// <summary>Shown when the product's template is not downloaded.</summary>
		public string LocaleTextPendingDownload = "";
		/// <summary>Title of the preview.</summary>
		public string LocaleProductPreview = "";
	}
}
