using fenvavik.utils;

namespace fenvavik.iDesk
{
	/// <summary>
	/// Reads and writes config.xml and configLock.xml, encrypted with the password when bCrypt is true.
	/// </summary>
	public class iDeskConfigManager
	{
		/// <summary>
		/// Reads the configuration file.
		/// </summary>
		public static Config load(string path, string password, bool bCrypt)
		{
			if (bCrypt)
				return (Config)ConfigManager.Load(path, password, typeof(Config));
			return (Config)ConfigManager.Load(path, typeof(Config));
		}

		/// <summary>
		/// Reads the lock file.
		/// </summary>
		public static ConfigLock loadLock(string path, string password, bool bCrypt)
		{
			if (bCrypt)
				return (ConfigLock)ConfigManager.Load(path, password, typeof(ConfigLock));
			return (ConfigLock)ConfigManager.Load(path, typeof(ConfigLock));
		}

		/// <summary>
		/// Writes the configuration file.
		/// </summary>
		public static void save(Config cfg, string path, string password, bool bCrypt)
		{
			if (bCrypt)
				ConfigManager.Save(path, password, cfg);
			else
				ConfigManager.Save(path, cfg);
		}

		/// <summary>
		/// Writes the lock file.
		/// </summary>
		public static void saveLock(ConfigLock lck, string path, string password, bool bCrypt)
		{
			if (bCrypt)
				ConfigManager.Save(path, password, lck);
			else
				ConfigManager.Save(path, lck);
		}
	}
}
