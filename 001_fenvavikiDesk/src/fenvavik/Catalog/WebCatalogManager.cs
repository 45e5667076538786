using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using fenvavik.ProductModel.Products;
using fenvavik.utils;
using fenvavik.utils.Database;

namespace fenvavik.Catalog
{
	/// <summary>
	/// The laboratory's web catalogue. It downloads the catalogue file (catalog.zip) by FTP and
	/// updates the product tables with it, and downloads a product's template when it is chosen.
	/// catalog.zip holds catalog.xml, whose root holds one element per row, named after its table
	/// (e.g. PRPRODUCTS), with one child element per column, and the files of the Catalogo folder
	/// (thumbnails, ProductsLangCodes.xml...), unpacked into the Data folder.
	/// </summary>
	public class WebCatalogManager
	{
		public delegate void OnDownloadingProducts(int iProgress, Object product);
		public delegate void OnDownloadTemplateEnded(bool error, Product prod);

		public event OnDownloadingProducts OnDownloadProducts;
		public event OnDownloadTemplateEnded OnDownloadTemplateEnd;

		private CatalogConfig m_oConfig;
		private AccessDatabase m_bd;
		private string m_sDataFolder;
		private Product m_oTemplate;
		private DownloadTemplate m_frmDownload;
		private WebCatalogManagerLocalization m_oLocale = new WebCatalogManagerLocalization();

		/// <summary>
		/// A catalogue read with the settings given into the database given.
		/// </summary>
		public WebCatalogManager(CatalogConfig config, AccessDatabase bd, string productServicesUrl, string managementServicesUrl,
			int dealerId, bool colecciones, string dataFolder)
		{
			m_oConfig = config;
			m_bd = bd;
			m_sDataFolder = dataFolder;
		}

		public DownloadTemplate FormDownload
		{
			get { return m_frmDownload; }
			set { m_frmDownload = value; }
		}

		public WebCatalogManagerLocalization Locale
		{
			get { return m_oLocale; }
			set { m_oLocale = value; }
		}

		private FtpClient ftp()
		{
			return new FtpClient(m_oConfig.IP, m_oConfig.Port, m_oConfig.Login, m_oConfig.Password, m_oConfig.Timeout);
		}

		/// <summary>
		/// Downloads a file, trying up to Retries times.
		/// </summary>
		private void download(string remotePath, string localFile, FtpProgress progress)
		{
			for (int i = 1; ; i++)
			{
				try
				{
					ftp().Download(remotePath, localFile, progress);
					return;
				}
				catch (Exception)
				{
					if (i >= m_oConfig.Retries)
						throw;
				}
			}
		}

		private void downloadProgress(int percent)
		{
			if (OnDownloadProducts != null)
				OnDownloadProducts(percent, m_oConfig.DownloadFile);
		}

		/// <summary>
		/// Downloads the catalogue and updates the product tables with it. Raises OnDownloadProducts as
		/// it goes on; a failure returns false.
		/// </summary>
		public bool DownloadCatalog()
		{
			if (!m_oConfig.ActivarDescarga)
				return true;
			try
			{
				string sZip = Path.Combine(m_oConfig.LocalPathDownload, m_oConfig.DownloadFile);
				download(m_oConfig.DownloadFile, sZip, new FtpProgress(downloadProgress));
				DataSet oCatalog = new DataSet();
				using (ZipArchive oZip = ZipFile.OpenRead(sZip))
				{
					foreach (ZipArchiveEntry oEntry in oZip.Entries)
					{
						if (oEntry.FullName == "catalog.xml")
						{
							using (Stream oStream = oEntry.Open())
								oCatalog.ReadXml(oStream);
						}
						else if (oEntry.Name != "")
						{
							string sFile = Path.Combine(m_oConfig.LocalPathDownload, oEntry.FullName.Replace('/', Path.DirectorySeparatorChar));
							Directory.CreateDirectory(Path.GetDirectoryName(sFile));
							oEntry.ExtractToFile(sFile, true);
						}
					}
				}
				updateTables(oCatalog);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the rows of the catalogue into their tables, in one transaction.
		/// </summary>
		private void updateTables(DataSet catalog)
		{
			DataTable oProducts = catalog.Tables["PRPRODUCTS"];
			int iLength = oProducts == null ? 0 : oProducts.Rows.Count;
			m_bd.BeginTransaction();
			foreach (DataTable oTable in catalog.Tables)
			{
				if (oTable.TableName == "PRPRIZES" && !m_oConfig.DownloadPrizes)
					continue;
				if (m_oConfig.DeleteRemoteProducts)
					m_bd.DoNonQuery(String.Format("DELETE FROM {0}", oTable.TableName));
				string sColumns = "";
				string sMarks = "";
				foreach (DataColumn oColumn in oTable.Columns)
				{
					sColumns += (sColumns == "" ? "" : ", ") + oColumn.ColumnName;
					sMarks += (sMarks == "" ? "?" : ", ?");
				}
				string sSQL = String.Format("INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})", oTable.TableName, sColumns, sMarks);
				for (int i = 0; i < oTable.Rows.Count; i++)
				{
					m_bd.DoNonQuery(sSQL, oTable.Rows[i].ItemArray);
					if (oTable == oProducts && OnDownloadProducts != null)
						OnDownloadProducts((i + 1) * 100 / iLength, oTable.Rows[i]);
				}
			}
			m_bd.CommitTransaction();
		}

		/// <summary>
		/// After a failed or cancelled catalogue download: every product's template is to be
		/// downloaded again when it is chosen.
		/// </summary>
		public void setProductsBDToUpdate()
		{
			m_bd.DoNonQuery("UPDATE PRPRODUCTS SET ToDownload = ?", true);
		}

		/// <summary>
		/// Tells whether the album's template has to be downloaded, and prepares its download.
		/// </summary>
		public bool DownloadTemplate(Album album)
		{
			return prepareTemplate(album);
		}

		/// <summary>
		/// Tells whether the gift's template has to be downloaded, and prepares its download.
		/// </summary>
		public bool DownloadTemplate(Gift gift)
		{
			return prepareTemplate(gift);
		}

		/// <summary>
		/// Tells whether the composition's template has to be downloaded, and prepares its download.
		/// </summary>
		public bool DownloadTemplate(Composition composition)
		{
			return prepareTemplate(composition);
		}

		private bool prepareTemplate(Product prod)
		{
			if (!prod.ToDownload && File.Exists(prod.Path.Replace('\\', Path.DirectorySeparatorChar)))
				return false;
			m_oTemplate = prod;
			return true;
		}

		/// <summary>
		/// Downloads the template prepared by DownloadTemplate (Catalogo\... on the server, under the
		/// same path in the Data folder), telling the progress, and raises OnDownloadTemplateEnd (on the thread of
		/// FormDownload).
		/// </summary>
		public void downloadPreparedTemplate(FtpProgress progress)
		{
			Product prod = m_oTemplate;
			bool bError = false;
			try
			{
				string sCatalogo = m_sDataFolder + "Catalogo";
				string sRelative = prod.Path.StartsWith(sCatalogo) ? prod.Path.Substring(sCatalogo.Length) : prod.Path;
				download("Catalogo" + sRelative, (sCatalogo + sRelative).Replace('\\', Path.DirectorySeparatorChar), progress);
			}
			catch (Exception)
			{
				bError = true;
			}
			if (OnDownloadTemplateEnd == null)
				return;
			if (m_frmDownload != null && m_frmDownload.InvokeRequired)
				m_frmDownload.Invoke(OnDownloadTemplateEnd, new object[] { bError, prod });
			else
				OnDownloadTemplateEnd(bError, prod);
		}
	}
}
