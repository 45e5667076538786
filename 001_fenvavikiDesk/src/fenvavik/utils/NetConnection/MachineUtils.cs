using System;
using System.Net.NetworkInformation;

namespace fenvavik.utils.NetConnection
{
	/// <summary>
	/// Name and network address of this machine.
	/// </summary>
	public class MachineUtils
	{
		/// <summary>
		/// The computer name.
		/// </summary>
		public static string GetMachineName()
		{
			return Environment.MachineName;
		}

		/// <summary>
		/// MAC address (hex pairs joined by '-') of the first network card that is not the
		/// loopback; "" when there is none. Only the local machine is known.
		/// </summary>
		public static string GetMacAddress(string machineName)
		{
			foreach (NetworkInterface oCard in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (oCard.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				byte[] aMac = oCard.GetPhysicalAddress().GetAddressBytes();
				if (aMac.Length > 0)
					return BitConverter.ToString(aMac);
			}
			return "";
		}
	}
}
