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
		/// <summary>Orders are left in a folder.</summary>
		folder,
		/// <summary>Orders are uploaded by FTP.</summary>
		ftp,
		/// <summary>Orders are uploaded by FTP and registered on the order service.</summary>
		ftp2
	}

	/// <summary>
	/// Settings of a kiosk kept on the server.
	/// </summary>
	public class IDeskConfig
	{
		/// <summary>Promotion page.</summary>
		public string PromoURL = "";
		/// <summary>Catalogue FTP server.</summary>
		public string CatalogFtpAddress = "";
		/// <summary>Catalogue FTP user.</summary>
		public string CatalogFtpUser = "";
		/// <summary>Catalogue FTP password.</summary>
		public string CatalogFtpPsw = "";
		/// <summary>Terms-of-use text.</summary>
		public string TermsOfUse = "";
		/// <summary>Language code.</summary>
		public string Language = "";
		/// <summary>How orders leave the kiosk.</summary>
		public enumSendMethods SendMethod;
		/// <summary>Card-payment page.</summary>
		public string VirtualTpvUrl = "";
		/// <summary>Page a failed payment lands on.</summary>
		public string VirtualTpvUrlKo = "";
		/// <summary>Page a good payment lands on.</summary>
		public string VirtualTpvUrlOk = "";
		/// <summary>Album module switch.</summary>
		public bool AlbumModule;
		/// <summary>Print module switch.</summary>
		public bool PrintModule;
		/// <summary>Composer module switch.</summary>
		public bool ComposerModule;
		/// <summary>Gift module switch.</summary>
		public bool GiftModule;
		/// <summary>Upload module switch.</summary>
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
