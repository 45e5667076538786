namespace fenvavik.utils
{
	/// <summary>
	/// How the pictures of a SelectPicturesViewControl are chosen.
	/// </summary>
	public enum SelectPicturesSelectionMode
	{
		ALL,
		SPSM_ORDERPOS_SELECT,
		SPSM_CAPTURE
	}
}
