namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Where the order is saved.
	/// </summary>
	public enum OutputTypes
	{
		CDRom,
		Folder
	}
}
