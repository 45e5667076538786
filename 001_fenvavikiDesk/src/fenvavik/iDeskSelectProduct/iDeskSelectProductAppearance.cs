namespace fenvavik.iDeskSelectProduct
{
	/// <summary>
	/// Look of the product choice, read from Config\SelectProduct\SelectProductConfig.xml; the
	/// screen takes nothing from it.
	/// </summary>
	public class iDeskSelectProductAppearance
	{
	}
}
