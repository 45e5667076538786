namespace fenvavik.SelectFolder
{
	/// <summary>
	/// Texts of the picture folder screen.
	/// </summary>
	public class SelectFolderLocalization
	{
		/// <summary>Choose all pictures of the folder.</summary>
		public string LocaleButtonLeft1 = "";
		/// <summary>Leave the pictures of the folder.</summary>
		public string LocaleButtonLeft2 = "";
		/// <summary>Leave every chosen picture.</summary>
		public string LocaleButtonLeft3 = "";
		/// <summary>Continue button.</summary>
		public string LocaleButtonRight1 = "";
		/// <summary>Back button.</summary>
		public string LocaleButtonRight2 = "";
		/// <summary>Desktop folder.</summary>
		public string LocaleDesktop = "";
		/// <summary>Title of the folder tree.</summary>
		public string LocaleDirectoryTree = "";
		/// <summary>Rights line at the foot.</summary>
		public string LocaleFenvavikRights = "";
		/// <summary>Help text.</summary>
		public string LocaleInfoPanelContent = "";
		/// <summary>Title of the help.</summary>
		public string LocaleInfoPanelTitle = "";
		/// <summary>The drives.</summary>
		public string LocaleMyPC = "";
		/// <summary>Count of chosen pictures.</summary>
		public string LocaleSelectedPictures = "";
		/// <summary>Title of the screen.</summary>
		public string LocaleWindowTitle = "";
		/// <summary>Shown while a thumbnail is made.</summary>
		public string LocaleCargando = "";
		/// <summary>Documents folder.</summary>
		public string LocaleMyDocuments = "";
		/// <summary>Title of the info panel.</summary>
		public string LocalePanelInfoTitle = "";
		/// <summary>Title of the chosen pictures.</summary>
		public string LocalePanelSelectedImagesTitle = "";
		/// <summary>Title of the pictures of the folder.</summary>
		public string LocalePanelCurrentImagesTitle = "";
		/// <summary>Title of the folders.</summary>
		public string LocalePanelBorwseImagesTitle = "";
		/// <summary>No picture can be read.</summary>
		public string LocaleAllImagesInvalid = "";
		/// <summary>Some pictures can't be read.</summary>
		public string LocaleAnyImagesInvalid = "";
	}
}
