namespace fenvavik.Catalog
{
	/// <summary>
	/// Where and how the web catalogue is downloaded: the laboratory's FTP server and account,
	/// the catalogue file, and what its update does.
	/// </summary>
	public class CatalogConfig
	{
		public bool ActivarDescarga;
		public bool ActivarEncriptacion;
		public bool DeleteRemoteProducts;
		public string DownloadFile;
		public bool DownloadPrizes;
		public bool DownloadTemplates;
		public string IP;
		public string IP2;
		public int LabId;
		public string LabName;
		public string LabPassword;
		public int ListProductID;
		public string LocalPathDownload;
		public string Login;
		public string Password;
		public int Port;
		public int Retries;
		public bool ShowMessages;
		public int Timeout;
	}
}
