namespace fenvavik.iDeskMoreProducts
{
	/// <summary>
	/// Look of the more products screen, read from Data\Config\MoreProducts\MoreProductsConfig.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskMoreProductsAppearance
	{
	}
}
