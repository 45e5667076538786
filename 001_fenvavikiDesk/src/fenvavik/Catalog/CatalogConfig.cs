namespace fenvavik.Catalog
{
	/// <summary>
	/// Where and how the web catalogue is downloaded: the laboratory's FTP server and account,
	/// the catalogue file, and what its update does.
	/// </summary>
	public class CatalogConfig
	{
		/// <summary>False: no download, the products stay as they are.</summary>
		public bool ActivarDescarga;
		/// <summary>The catalogue is encrypted by the laboratory.</summary>
		public bool ActivarEncriptacion;
		/// <summary>The product tables are emptied before the catalogue's rows go in.</summary>
		public bool DeleteRemoteProducts;
		/// <summary>Catalogue file on the server (e.g. catalog.zip).</summary>
		public string DownloadFile;
		/// <summary>False: the price table (PRPRIZES) of the catalogue is left out.</summary>
		public bool DownloadPrizes;
		/// <summary>The templates come with the catalogue (false: each is fetched when chosen).</summary>
		public bool DownloadTemplates;
		/// <summary>FTP server.</summary>
		public string IP;
		/// <summary>Second FTP server.</summary>
		public string IP2;
		/// <summary>Laboratory id.</summary>
		public int LabId;
		/// <summary>Laboratory name.</summary>
		public string LabName;
		/// <summary>Laboratory password.</summary>
		public string LabPassword;
		/// <summary>Product list of the dealer.</summary>
		public int ListProductID;
		/// <summary>Local folder the catalogue is unpacked into (the Data folder).</summary>
		public string LocalPathDownload;
		/// <summary>FTP user.</summary>
		public string Login;
		/// <summary>FTP password.</summary>
		public string Password;
		/// <summary>FTP port.</summary>
		public int Port;
		/// <summary>Tries of each download.</summary>
		public int Retries;
		/// <summary>Show messages.</summary>
		public bool ShowMessages;
		/// <summary>Time-out of the FTP requests, in milliseconds.</summary>
		public int Timeout;
	}
}
