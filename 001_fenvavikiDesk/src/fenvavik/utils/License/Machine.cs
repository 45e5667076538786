namespace fenvavik.utils.License
{
	/// <summary>
	/// The kiosk machine as the licence records it.
	/// </summary>
	public class Machine
	{
		public string MachineSoftwareLicense = "";
		public string MachineSoftwareVersion = "";
		public string MachineComputerName = "";
		public string MachineMac = "";
	}
}
