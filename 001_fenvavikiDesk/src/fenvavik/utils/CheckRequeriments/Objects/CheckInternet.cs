using System.Net.NetworkInformation;

namespace fenvavik.utils.CheckRequeriments.Objects
{
	/// <summary>
	/// Tells whether the machine has a network connection.
	/// </summary>
	public class CheckInternet
	{
		/// <summary>
		/// True when a network interface other than the loopback is up.
		/// </summary>
		public bool checkInternet()
		{
			return staticCheckInternet();
		}

		/// <summary>
		/// True when a network interface other than the loopback is up.
		/// </summary>
		public static bool staticCheckInternet()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}
	}
}
