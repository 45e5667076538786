namespace fenvavik.EmbeddedNavigator
{
	/// <summary>
	/// Texts of the web page screen.
	/// </summary>
	public class EmbeddedNavigatorLocalization
	{
		public string Button1Text = "";
		public string Button2Text = "";
	}
}
