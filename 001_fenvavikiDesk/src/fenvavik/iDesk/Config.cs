/*
 * Holds the kiosk's settings as public fields: switches for the activation key, web services,
 * retail key and crypt word; the dealer and database file; the send method; catalogue FTP details;
 * payment page addresses; module switches; and service URLs.
 */
namespace fenvavik.iDesk
{
	/// <summary>
	/// The kiosk's settings, kept in Config\config.xml (see iDeskConfigManager).
	/// </summary>
	public class Config
	{
		public bool UseActivationKey;
		public bool UseWebService;
		public bool UseRetailKey;
		public bool UseCryptWord;
		public bool UseTecnolabWS;
		public string ActivationKey = "";
		/// <summary>
		/// Unlike the other string settings, this one has no initializer, so it is null until it is
		/// set.
		/// </summary>
		public string RetailKey;
		public int DealerId;
		public string DataBaseFile = "";
		public string Language = "";
		public enumSendMethods SendMethod;
		public string CatalogFtpAddress = "";
		public string CatalogFtpUser = "";
		public string CatalogFtpPsw = "";
		public string TermsOfUse = "";
		public string VirtualTpvUrl = "";
		public string VirtualTpvUrlKo = "";
		public string VirtualTpvUrlOk = "";
		/// <summary>
		/// Boolean fields default to false, so each module stays off unless it is set.
		/// </summary>
		public bool AlbumModule;
		public bool PrintModule;
		public bool ComposerModule;
		public bool GiftModule;
		public bool UploadModule;
		public string ManagementServicesUrl = "";
		public string OrderServicesUrl = "";
		public string UpdaterServicesUrl = "";
		public string ProductServicesUrl = "";
		public string CustomerServicesUrl = "";
		public bool Colecciones;
		public string InitialPath = "";
		public string Application = "";
	}
}
