namespace fenvavik.SelectFolder
{
	/// <summary>
	/// Look of the picture folder screen, read from Config\SelectFolder\SelectFolder.xml; the
	/// screen takes nothing from it.
	/// </summary>
	public class SelectFolderAppearance
	{
	}
}
