namespace fenvavik.iDeskCart
{
	/// <summary>
	/// Look of the cart screen, read from Data\Config\Cart\Cart.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskCartAppearance
	{
	}
}
