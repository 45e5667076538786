namespace fenvavik.utils
{
	/// <summary>
	/// How pictures are picked in a picture browser: all of them, by order position, or captured.
	/// </summary>
	public enum SelectPicturesSelectionMode
	{
		ALL,
		SPSM_ORDERPOS_SELECT,
		SPSM_CAPTURE
	}
}
