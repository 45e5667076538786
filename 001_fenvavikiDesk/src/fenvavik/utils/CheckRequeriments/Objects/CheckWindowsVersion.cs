using System;
using System.Collections;

namespace fenvavik.utils.CheckRequeriments.Objects
{
	/// <summary>
	/// Checks that the running system is one of the allowed versions or a later one.
	/// </summary>
	public class CheckWindowsVersion
	{
		/// <summary>
		/// Systems, oldest first.
		/// </summary>
		public enum Windows
		{
			Windows98,
			WindowsNT,
			WindowsXP
		}

		private ArrayList m_alAllowed;

		/// <summary>
		/// A check against a list of Windows values.
		/// </summary>
		public CheckWindowsVersion(ArrayList allowedVersions)
		{
			m_alAllowed = allowedVersions;
		}

		/// <summary>
		/// True when the running system is an allowed version or later than one.
		/// </summary>
		public bool executeCommand()
		{
			int iCurrent = GetCurrentVersion();
			foreach (Windows oAllowed in m_alAllowed)
				if ((int)oAllowed <= iCurrent)
					return true;
			return false;
		}

		/// <summary>
		/// Rank of the running system in Windows; -1 for a system older than all of them.
		/// Mono on another system runs the program in the place of the latest one.
		/// </summary>
		private static int GetCurrentVersion()
		{
			OperatingSystem oOS = Environment.OSVersion;
			switch (oOS.Platform)
			{
				case PlatformID.Win32Windows:
					return oOS.Version.Minor >= 10 ? (int)Windows.Windows98 : -1;
				case PlatformID.Win32NT:
					if (oOS.Version >= new Version(5, 1))
						return (int)Windows.WindowsXP;
					return oOS.Version.Major >= 4 ? (int)Windows.WindowsNT : -1;
				case PlatformID.Unix:
				case PlatformID.MacOSX:
					return (int)Windows.WindowsXP;
			}
			return -1;
		}
	}
}
