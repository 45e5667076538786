namespace fenvavik.iDesk
{
	/// <summary>
	/// Contents of ConfigLock\configLock.xml: the activation key, which overrides the one in config.xml.
	/// </summary>
	public class ConfigLock
	{
		public string ActivationKey = "";
		public string RetailKey = "";
	}
}
