namespace fenvavik.EmbeddedNavigator
{
	/// <summary>
	/// Texts of the web page screen.
	/// </summary>
	public class EmbeddedNavigatorLocalization
	{
		/// <summary>Caption of the first button (continue, or back to the summary).</summary>
		public string Button1Text = "";
		/// <summary>Caption of the cancel button.</summary>
		public string Button2Text = "";
	}
}
