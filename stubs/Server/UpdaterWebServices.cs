// Stand-in for the maker's updater web service: compares the program's version with the newest one
// in the stand-in server's data file (ServerData.xml); no HTTP.
using fenvavik.Server;

namespace fenvavik.UpdaterWebServices.UpdaterService
{
	/// <summary>
	/// An update offered to the user.
	/// </summary>
	public class Version
	{
		public string Missatge = "";
		public string Ruta = "";
		public string Fitxer = "";
	}
}

namespace fenvavik.UpdaterWebServices
{
	/// <summary>
	/// Client of the updater service.
	/// </summary>
	public class UpdaterWebServices
	{
		private string m_sUrl;

		/// <summary>
		/// Client of the service at the given address.
		/// </summary>
		public UpdaterWebServices(string url)
		{
			m_sUrl = url;
		}

		/// <summary>
		/// 0 when the version is the newest (or the application unknown), 1 when an update is
		/// offered, 2 when it is mandatory.
		/// </summary>
		public int isProgramValid(string application, string version)
		{
			ServerData oData = ServerData.Load();
			if (oData.Application != application || oData.LatestVersion == "")
				return 0;
			if (new System.Version(version) >= new System.Version(oData.LatestVersion))
				return 0;
			return oData.MandatoryUpdate ? 2 : 1;
		}

		/// <summary>
		/// The update offered.
		/// </summary>
		public UpdaterService.Version giveUpdateInfo(string application, string version)
		{
			return ServerData.Load().Update;
		}
	}
}
