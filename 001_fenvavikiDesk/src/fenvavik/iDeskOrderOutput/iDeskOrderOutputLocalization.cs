namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Texts of the order output screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskOrderOutputLocalization
	{
		public string SaveToCDTitle, SaveToFolderTitle, SaveToCD, SaveToFolder;
		public string FormTitle, DefaultInfo, GoBack, FenvavikRight;
	}
}
