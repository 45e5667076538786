namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Where the order is saved.
	/// </summary>
	public enum OutputTypes
	{
		/// <summary>Burned to a CD.</summary>
		CDRom,
		/// <summary>Copied to a folder.</summary>
		Folder
	}
}
