namespace fenvavik.iDeskTermsOfUse
{
	/// <summary>
	/// Look of the terms of use, read from Config\TermsOfUse\TermsOfUseConfig.xml; the screen
	/// takes nothing from it.
	/// </summary>
	public class iDeskTermsOfUseAppearance
	{
	}
}
