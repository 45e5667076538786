// Stand-in for the maker's management web service: answers the kiosk's settings and laboratory
// from the stand-in server's data file (ServerData.xml); no HTTP.
using fenvavik.OrderModel;
using fenvavik.Server;

namespace fenvavik.ManagementWebServices.ManagementService
{
	/// <summary>
	/// Send methods the management service knows.
	/// </summary>
	public enum enumSendMethods
	{
		folder,
		ftp,
		ftp2
	}

	/// <summary>
	/// Settings of a kiosk kept on the server.
	/// </summary>
	public class IDeskConfig
	{
		public string PromoURL = "";
		public string CatalogFtpAddress = "";
		public string CatalogFtpUser = "";
		public string CatalogFtpPsw = "";
		public string TermsOfUse = "";
		public string Language = "";
		public enumSendMethods SendMethod;
		public string VirtualTpvUrl = "";
		public string VirtualTpvUrlKo = "";
		public string VirtualTpvUrlOk = "";
		public bool AlbumModule;
		public bool PrintModule;
		public bool ComposerModule;
		public bool GiftModule;
		public bool UploadModule;
	}
}

namespace fenvavik.ManagementWebServices
{
	/// <summary>
	/// Client of the management service.
	/// </summary>
	public class ManagementWebServices
	{
		private string m_sUrl;

		/// <summary>
		/// Client of the service at the given address.
		/// </summary>
		public ManagementWebServices(string url)
		{
			m_sUrl = url;
		}

		/// <summary>
		/// The kiosk settings of a dealer.
		/// </summary>
		public ManagementService.IDeskConfig getImageDeskSoftDataInfo(uint dealerId)
		{
			return ServerData.Load().IDeskConfig;
		}

		/// <summary>
		/// The laboratory of a dealer.
		/// </summary>
		public Laboratory getLaboratoryInfoByDealerID(uint dealerId)
		{
			return ServerData.Load().Laboratory;
		}
	}
}
