namespace fenvavik.iDesk
{
	/// <summary>
	/// Look of the message boxes, read from Config\MessageBoxes\MessageBoxConfig.xml.
	/// </summary>
	public class iDeskMessageBoxAppearance
	{
		/// <summary>Background image file, in the message-box images folder.</summary>
		public string BackgroundImage = "";
	}
}
