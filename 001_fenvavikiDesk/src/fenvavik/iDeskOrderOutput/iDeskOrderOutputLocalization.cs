namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Texts of the order output screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskOrderOutputLocalization
	{
		/// <summary>Titles and texts of the two outputs (CD and folder).</summary>
		public string SaveToCDTitle, SaveToFolderTitle, SaveToCD, SaveToFolder;
		/// <summary>Screen title, help text, "back" button and rights line.</summary>
		public string FormTitle, DefaultInfo, GoBack, FenvavikRight;
	}
}
