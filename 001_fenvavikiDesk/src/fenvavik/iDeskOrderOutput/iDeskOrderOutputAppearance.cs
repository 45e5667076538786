namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Look of the order output screen, read from Data\Config\OrderOutput\OrderOutputConfig.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskOrderOutputAppearance
	{
	}
}
