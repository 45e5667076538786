namespace fenvavik.EmbeddedNavigator
{
	/// <summary>
	/// Look of the web page screen, read from Config\Promo\PromoConfig.xml or
	/// Config\VirtualTPV\VirtualTPVConfig.xml; the screen takes nothing from it.
	/// </summary>
	public class EmbeddedNavigatorAppearance
	{
	}
}
