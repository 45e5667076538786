namespace fenvavik.iDeskPrint
{
	/// <summary>
	/// Look of the print (copies) screen, read from Data\Config\iDeskPrint\iDeskPrintConfig.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskPrintAppearance
	{
	}
}
