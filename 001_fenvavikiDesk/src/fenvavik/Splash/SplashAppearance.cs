namespace fenvavik.Splash
{
	/// <summary>
	/// Look of the splash window, read from Config\Splash\SplashConfig.xml.
	/// </summary>
	public class SplashAppearance
	{
		/// <summary>Splash image file, in the splash images folder.</summary>
		public string ImagePath = "";
	}
}
