using System.IO;

namespace fenvavik.utils.CheckRequeriments.Objects
{
	/// <summary>
	/// Single-instance lock of the program: a lock file in the temporary folder, opened
	/// unshared (seen inside the process) and locked (seen by other processes).
	/// </summary>
	public class RunningInstance
	{
		private static FileStream m_oLock;

		/// <summary>
		/// True when this instance holds the lock, i.e. no other instance is running.
		/// </summary>
		public bool isMutex()
		{
			FileStream oLock = null;
			try
			{
				oLock = new FileStream(Path.Combine(Path.GetTempPath(), "iDesk.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				oLock.Lock(0, 1);
				m_oLock = oLock;
				return true;
			}
			catch (IOException)
			{
				if (oLock != null)
					oLock.Close();
				return false;
			}
		}

		/// <summary>
		/// As isMutex(); with force the instance goes on as the owner even when another holds the lock.
		/// </summary>
		public bool isMutex(bool force)
		{
			return isMutex() || force;
		}
	}
}
