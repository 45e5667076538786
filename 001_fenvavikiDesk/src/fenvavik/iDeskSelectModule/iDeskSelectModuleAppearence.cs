namespace fenvavik.iDeskSelectModule
{
	/// <summary>
	/// Look of the module choice, read from Config\SelectModule\iDeskSelectModule.xml; the screen
	/// takes nothing from it.
	/// </summary>
	public class iDeskSelectModuleAppearence
	{
	}
}
