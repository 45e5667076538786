namespace fenvavik.iDesk
{
	/// <summary>
	/// Contents of ConfigLock\configLock.xml: the activation key, which overrides the one in config.xml.
	/// </summary>
	public class ConfigLock
	{
		/// <summary>Activation key of the kiosk.</summary>
		public string ActivationKey = "";
		/// <summary>Retail (shop) key.</summary>
		public string RetailKey = "";
	}
}
