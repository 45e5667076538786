namespace fenvavik.iDesk
{
	/// <summary>
	/// The kiosk's settings, kept in Config\config.xml (see iDeskConfigManager).
	/// </summary>
	public class Config
	{
		/// <summary>Start-up asks for and checks the activation key.</summary>
		public bool UseActivationKey;
		/// <summary>Online mode; false is offline.</summary>
		public bool UseWebService;
		/// <summary>The activation dialog asks for the retail key; the retail is read from the database.</summary>
		public bool UseRetailKey;
		/// <summary>Images are encrypted with the laboratory's crypt word.</summary>
		public bool UseCryptWord;
		/// <summary>Customers are checked with the Tecnolab customer service.</summary>
		public bool UseTecnolabWS;
		/// <summary>Activation key (overridden by configLock.xml).</summary>
		public string ActivationKey = "";
		/// <summary>Retail (shop) identifier; null until one is stored.</summary>
		public string RetailKey;
		/// <summary>The shop's dealer number on the server.</summary>
		public int DealerId;
		/// <summary>Database file name, relative to the Data folder.</summary>
		public string DataBaseFile = "";
		/// <summary>User-interface language code, e.g. "es-ES".</summary>
		public string Language = "";
		/// <summary>How orders leave the kiosk.</summary>
		public enumSendMethods SendMethod;
		/// <summary>Catalogue FTP server.</summary>
		public string CatalogFtpAddress = "";
		/// <summary>Catalogue FTP user.</summary>
		public string CatalogFtpUser = "";
		/// <summary>Catalogue FTP password.</summary>
		public string CatalogFtpPsw = "";
		/// <summary>Terms-of-use text.</summary>
		public string TermsOfUse = "";
		/// <summary>Card-payment page.</summary>
		public string VirtualTpvUrl = "";
		/// <summary>Page the payment lands on when it fails.</summary>
		public string VirtualTpvUrlKo = "";
		/// <summary>Page the payment lands on when it succeeds.</summary>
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
		/// <summary>Management web service URL.</summary>
		public string ManagementServicesUrl = "";
		/// <summary>Order web service URL.</summary>
		public string OrderServicesUrl = "";
		/// <summary>Updater web service URL.</summary>
		public string UpdaterServicesUrl = "";
		/// <summary>Product web service URL.</summary>
		public string ProductServicesUrl = "";
		/// <summary>Customer web service URL.</summary>
		public string CustomerServicesUrl = "";
		/// <summary>The catalogue is shown as collections (folder structures).</summary>
		public bool Colecciones;
		/// <summary>Start folder of the picture browser.</summary>
		public string InitialPath = "";
		/// <summary>Application id sent to the updater.</summary>
		public string Application = "";
	}
}
