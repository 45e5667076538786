namespace fenvavik.Splash
{
	/// <summary>
	/// Look of the splash window, read from Config\Splash\SplashConfig.xml.
	/// </summary>
	public class SplashAppearance
	{
		public string ImagePath = "";
	}
}
