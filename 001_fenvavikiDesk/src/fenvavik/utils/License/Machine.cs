namespace fenvavik.utils.License
{
	/// <summary>
	/// The kiosk machine as the licence records it.
	/// </summary>
	public class Machine
	{
		/// <summary>Licensed software name.</summary>
		public string MachineSoftwareLicense = "";
		/// <summary>Version of the program.</summary>
		public string MachineSoftwareVersion = "";
		/// <summary>Computer name.</summary>
		public string MachineComputerName = "";
		/// <summary>MAC address of the network card.</summary>
		public string MachineMac = "";
	}
}
