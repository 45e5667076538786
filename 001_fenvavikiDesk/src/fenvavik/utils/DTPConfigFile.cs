namespace fenvavik.utils
{
	/// <summary>
	/// Settings file of the desktop-publishing editor; the program hands it on without reading it.
	/// </summary>
	public class DTPConfigFile
	{
	}
}
