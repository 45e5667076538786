namespace fenvavik.iDeskPrintProduct
{
	/// <summary>
	/// Look of the print size screen, read from Data\Config\PrintProduct\PrintProductConfig.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskPrintProductAppearance
	{
	}
}
