namespace fenvavik.utils
{
	/// <summary>
	/// How the pictures of a SelectPicturesViewControl are chosen.
	/// </summary>
	public enum SelectPicturesSelectionMode
	{
		/// <summary>Any number of pictures; a click chooses or leaves one.</summary>
		ALL,
		/// <summary>One picture at a time.</summary>
		SPSM_ORDERPOS_SELECT,
		/// <summary>Pictures are only shown.</summary>
		SPSM_CAPTURE
	}
}
