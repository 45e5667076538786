namespace fenvavik.iDesk
{
	/// <summary>
	/// Look of the message boxes, read from Config\MessageBoxes\MessageBoxConfig.xml.
	/// </summary>
	public class iDeskMessageBoxAppearance
	{
		public string BackgroundImage = "";
	}
}
