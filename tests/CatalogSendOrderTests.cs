/*
 * Runs order uploads and a catalogue download through their dialogs against a local FtpTestServer
 * on 127.0.0.1. showDialog shows a dialog modally, and a 30-second timer closes it if nothing else
 * does. The upload's OnOrderSended handler closes it earlier and records the outcome, TestFTPError
 * keeps a connection error, and CatalogDownloadEnd counts finished downloads. Each test makes its
 * own temporary data folder. The asserts then read the server's root, the dialog's lists or the
 * database copy.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using fenvavik.Catalog;
using fenvavik.PRBDManager.Albums;
using fenvavik.ProductModel.Products;
using fenvavik.utils.Database;
using fenvavik.utils.MultiLanguage;
using fenvavik.utils.SendOrder;
using Xunit;

/// <summary>
/// The order upload (SendOrder) and the catalogue download (WebCatalogManager with its dialog)
/// against the laboratory's FTP server (FtpTestServer), set up as WorkFlow3 sets them up.
/// </summary>
public class CatalogSendOrderTests
{
	private Form m_oDialog;
	private bool m_bSended;
	private string m_sSendedOrder;
	private string m_sFTPError;
	private int m_iCatalogEnds;

	private static string tempFolder()
	{
		// The trailing separator lets callers build paths by concatenation, as sData +
		// "SendOrders".
		string sFolder = Path.Combine(Path.GetTempPath(), "cso" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		Directory.CreateDirectory(sFolder);
		return sFolder;
	}

	/// <summary>
	/// Shows the dialog until it closes itself or the sending ends, 30 s at most.
	/// </summary>
	private void showDialog(Form dialog)
	{
		// Kept in a field so closeDialog and ftpSend_OnOrderSended can close it from their
		// handlers.
		m_oDialog = dialog;
		Timer oTimer = new Timer();
		// This Windows Forms timer ticks inside the dialog's modal loop, so a send or download
		// that never reports back still ends after 30 s.
		oTimer.Interval = 30000;
		oTimer.Tick += new EventHandler(closeDialog);
		oTimer.Start();
		dialog.ShowDialog();
		oTimer.Stop();
	}

	private void closeDialog(object sender, EventArgs e)
	{
		m_oDialog.Close();
	}

	private void ftpSend_OnOrderSended(bool ok, string dealerOrderNumber)
	{
		m_bSended = ok;
		m_sSendedOrder = dealerOrderNumber;
		// Closing here makes ShowDialog return, so the test goes on as soon as the send reports,
		// whether or not it succeeded.
		m_oDialog.Close();
	}

	private void ftpSend_TestFTPError(string message)
	{
		m_sFTPError = message;
	}

	/// <summary>
	/// The FTP sender of loadFtpConfig with an order queued in SendOrders as sendOrder queues it.
	/// </summary>
	private SendOrder queueOrder(string sData, int port, string password)
	{
		// Logs in to the test server on loopback with its user and the given password, queuing
		// from sData/SendOrders.
		SendOrder ftpSend = new SendOrder(FtpTestServer.User, password, "127.0.0.1", port, sData + "SendOrders", new DiccionarioPlus("ImageDesk"));
		ftpSend.InternalCryptWord = "YOUR_PASSWORD";
		ftpSend.OnOrderSended += new OrderSended(ftpSend_OnOrderSended);
		ftpSend.HistorialDirectorios();
		ftpSend.Locale = new SendOrderLocalization();
		ftpSend.Lang = "es-ES";
		ftpSend.HistorialDirectorios();
		ftpSend.TestFTPError += new SendOrder.TestFTPErrorEventHandler(ftpSend_TestFTPError);
		// Order 1001 is written after the sender exists and before the dialog shows: one IOF file
		// and one 100,000-byte image.
		Directory.CreateDirectory(sData + "SendOrders/1001");
		File.WriteAllText(sData + "SendOrders/1001/iof.xml", "<IOF />");
		File.WriteAllBytes(sData + "SendOrders/1001/imx00000001.jpg", new byte[100000]);
		return ftpSend;
	}

	private static ListViewItem.ListViewSubItemCollection listed(SendOrder ftpSend, string list)
	{
		// Searches all child controls by name; [0] throws if no list has that name.
		ListView lv = (ListView)ftpSend.Controls.Find(list, true)[0];
		// null means the list does not hold exactly one row; the tests use it to assert an empty
		// list.
		return lv.Items.Count == 1 ? lv.Items[0].SubItems : null;
	}

	[Fact]
	public void QueuedOrderIsUploadedAndShownSent()
	{
		using (FtpTestServer server = new FtpTestServer())
		{
			string sData = tempFolder();
			SendOrder ftpSend = queueOrder(sData, server.Port, FtpTestServer.Password);
			Assert.True(ftpSend.ComprobarConexionFTP());
			showDialog(ftpSend);

			Assert.True(m_bSended);
			Assert.Equal("1001", m_sSendedOrder);
			Assert.Equal(100000, new FileInfo(Path.Combine(server.Root, "1001/imx00000001.jpg")).Length);
			Assert.Equal("<IOF />", File.ReadAllText(Path.Combine(server.Root, "1001/iof.xml")));
			// end.xml was not in the queued folder; the upload writes it beside the order's files.
			Assert.True(File.Exists(Path.Combine(server.Root, "1001/end.xml")));
			Assert.Equal("1001", listed(ftpSend, "lvHistorial")[0].Text);
			Assert.Null(listed(ftpSend, "lvPending"));
			Directory.Delete(sData, true);
		}
	}

	[Fact]
	public void WrongPasswordIsReportedAndOrderStaysPending()
	{
		using (FtpTestServer server = new FtpTestServer())
		{
			string sData = tempFolder();
			SendOrder ftpSend = queueOrder(sData, server.Port, "wrong");
			Assert.False(ftpSend.ComprobarConexionFTP());
			Assert.NotNull(m_sFTPError);
			// Preset to true so the false asserted below shows that OnOrderSended ran and reported
			// failure.
			m_bSended = true;
			showDialog(ftpSend);

			Assert.False(m_bSended);
			Assert.Equal("1001", m_sSendedOrder);
			// Nothing of the order reached the server, and it stays in the pending list.
			Assert.False(Directory.Exists(Path.Combine(server.Root, "1001")));
			Assert.Equal("1001", listed(ftpSend, "lvPending")[0].Text);
			Assert.Null(listed(ftpSend, "lvHistorial"));
			Directory.Delete(sData, true);
		}
	}

	private void downloadCatalogForm_CatalogDownloadEnd()
	{
		m_iCatalogEnds++;
	}

	[Fact]
	public void CatalogDownloadUpdatesProducts()
	{
		using (FtpTestServer server = new FtpTestServer())
		{
			string sData = tempFolder();
			// catalog.xml defines album 7 and print 8, with print 8's PRPRINTS row of paper
			// surface 11, both in list 1; the zip also holds the album's 3-byte thumbnail.
			using (ZipArchive oZip = ZipFile.Open(Path.Combine(server.Root, "catalog.zip"), ZipArchiveMode.Create))
			{
				using (StreamWriter oXml = new StreamWriter(oZip.CreateEntry("catalog.xml").Open()))
					oXml.Write("<catalog><PRPRODUCTS><IDProducto>7</IDProducto><CodigoProducto>A7</CodigoProducto><ProductName>Album nuevo</ProductName>"
						+ "<iWorkType>2</iWorkType><Path>\\Albums\\a7.alb</Path><PathMiniatura>\\Albums\\a7.jpg</PathMiniatura><IdListProduct>1</IdListProduct>"
						+ "</PRPRODUCTS><PRPRODUCTS><IDProducto>8</IDProducto><CodigoProducto>P8</CodigoProducto><ProductName>Copia 9x13</ProductName><iWorkType>1</iWorkType>"
						+ "<IdListProduct>1</IdListProduct></PRPRODUCTS><PRPRINTS><IDProducto>8</IDProducto><PrintWidth>127</PrintWidth><PaperSurface>11</PaperSurface></PRPRINTS></catalog>");
				using (Stream oJpg = oZip.CreateEntry("Catalogo/Albums/a7.jpg").Open())
					oJpg.Write(new byte[] { 1, 2, 3 }, 0, 3);
			}
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/iDesk.db"), sData + "iDesk.db");
			AccessDatabase bd = new AccessDatabase(String.Format("Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password={1}", sData + "iDesk.db", "YOUR_PASSWORD"));

			CatalogConfig oCatalogConfig = new CatalogConfig();
			oCatalogConfig.ActivarDescarga = true;
			// The copied database already holds albums and prints, as DataTests shows, so one
			// album and one print afterwards mean the old ones were replaced.
			oCatalogConfig.DeleteRemoteProducts = true;
			oCatalogConfig.DownloadFile = "catalog.zip";
			oCatalogConfig.DownloadPrizes = true;
			oCatalogConfig.IP = "127.0.0.1";
			oCatalogConfig.LocalPathDownload = sData;
			oCatalogConfig.Login = FtpTestServer.User;
			oCatalogConfig.Password = FtpTestServer.Password;
			oCatalogConfig.Port = server.Port;
			oCatalogConfig.Retries = 3;
			oCatalogConfig.Timeout = 10000;
			WebCatalogManager myCatalog = new WebCatalogManager(oCatalogConfig, bd, "", "", 1, false, sData);
			iDeskDownloadCatalog downloadCatalogForm = new iDeskDownloadCatalog(myCatalog, new iDeskDownloadCatalogLocalization(), null, sData + "Img/DownloadCatalog");
			downloadCatalogForm.CatalogDownloadEnd += new iDeskDownloadCatalog.delegateCatalogDownloadEnd(downloadCatalogForm_CatalogDownloadEnd);
			showDialog(downloadCatalogForm);

			Assert.True(downloadCatalogForm.DownloadOK);
			Assert.Equal(1, m_iCatalogEnds);
			Album[] albums = new AlbumControl(bd).findAllAlbumsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
			Assert.Single(albums);
			Assert.Equal("Album nuevo", albums[0].ProductName);
			Assert.Equal(@"\Albums\a7.alb", albums[0].Path);
			Assert.Equal(11, Assert.Single(new fenvavik.PRBDManager.Prints.PrintControl(bd).findAllPrintsOrderBy("PRPRINTS.PRINTWIDTH")).PaperSurface);
			// The thumbnail is extracted under LocalPathDownload, keeping its path inside the zip.
			Assert.Equal(3, new FileInfo(sData + "Catalogo/Albums/a7.jpg").Length);
			bd.Disconnect();
			Directory.Delete(sData, true);
		}
	}
}
