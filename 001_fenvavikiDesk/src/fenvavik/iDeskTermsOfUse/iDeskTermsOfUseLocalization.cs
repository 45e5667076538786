namespace fenvavik.iDeskTermsOfUse
{
	/// <summary>
	/// Texts of the terms of use.
	/// </summary>
	public class iDeskTermsOfUseLocalization
	{
		/// <summary>Accept button.</summary>
		public string LocaleButtonRight1 = "";
		/// <summary>Cancel button.</summary>
		public string LocaleButtonRight2 = "";
		/// <summary>Rights line at the foot.</summary>
		public string LocaleFenvavikRights = "";
		/// <summary>Title of the screen.</summary>
		public string LocaleTitleTermsOfUse = "";
	}
}
