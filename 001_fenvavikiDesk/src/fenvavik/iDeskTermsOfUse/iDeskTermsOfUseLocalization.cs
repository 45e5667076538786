namespace fenvavik.iDeskTermsOfUse
{
	/// <summary>
	/// Texts of the terms of use.
	/// </summary>
	public class iDeskTermsOfUseLocalization
	{
		public string LocaleButtonRight1 = "";
		public string LocaleButtonRight2 = "";
		public string LocaleFenvavikRights = "";
		public string LocaleTitleTermsOfUse = "";
	}
}
