using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.OrderModel;
using fenvavik.Server;
using Xunit;

/// <summary>
/// An order online through WorkFlow3 (WorkFlowHarness), with a config of its own (UseWebService
/// true) against the back-end stand-in and the laboratory's FTP server (FtpTestServer).
/// </summary>
public class OrderOnlineTests
{
	[Fact]
	public void OnlineStartAndUnpaidCardOrAccountPaymentGoBackToTheSummary() { WorkFlowHarness.Run("OrderOnlineTests.CardPayment"); }

	/// <summary>
	/// The index-th control of the type under root, depth first.
	/// </summary>
	private static T Find<T>(Control root, int index = 0) where T : Control
	{
		return (T)Find(root, typeof(T), ref index);
	}

	private static Control Find(Control root, Type type, ref int index)
	{
		foreach (Control c in root.Controls)
		{
			if (type.IsInstanceOfType(c) && index-- == 0)
				return c;
			Control found = Find(c, type, ref index);
			if (found != null)
				return found;
		}
		return null;
	}

	private static void Raise(WorkFlowHarness h, string control, string eventName)
	{
		object o = h.Get(control);
		WorkFlowHarness.Raise(o, eventName, o, EventArgs.Empty);
	}

	/// <summary>
	/// Start-up takes its settings and terms of use from the services, checks the version and
	/// downloads the catalogue (a new price) from the FTP server; the order number is renewed (the
	/// next one when a folder holds the first); two prints paid by card open
	/// the payment page, which answers unpaid, and the order goes back to the summary; the charge
	/// to the customer's prepaid account answers unpaid too and the order stays on the summary.
	/// </summary>
	public static void CardPayment()
	{
		string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
		string[] aFiles = { Path.Combine(sData, "Config/config.xml"), Path.Combine(sData, "iDesk.db"), ServerData.FileName };
		byte[][] aSaved = new byte[3][];
		for (int i = 0; i < 3; i++)
			aSaved[i] = File.ReadAllBytes(aFiles[i]);
		string sPictures = Path.Combine(Path.GetTempPath(), "online" + Guid.NewGuid().ToString("N"));
		string[] aCreated = { sPictures, "", "", "" };
		using (FtpTestServer ftp = new FtpTestServer())
		{
			try
			{
				using (ZipArchive oZip = ZipFile.Open(Path.Combine(ftp.Root, "catalog.zip"), ZipArchiveMode.Create))
				using (StreamWriter oXml = new StreamWriter(oZip.CreateEntry("catalog.xml").Open()))
					oXml.Write("<catalog><PRPRIZES><PriceID>1</PriceID><IDProducto>1</IDProducto><PriceFrom>1</PriceFrom><PriceTo>999</PriceTo>"
						+ "<PriceValue>0.75</PriceValue><PriceNumericalValue>0.75</PriceNumericalValue><BillingMode>1</BillingMode></PRPRIZES></catalog>");
				Config oConfig = iDeskConfigManager.load(aFiles[0], "YOUR_PASSWORD", true);
				oConfig.UseWebService = true;
				iDeskConfigManager.save(oConfig, aFiles[0], "YOUR_PASSWORD", true);
				ServerData oServer = ServerData.Load();
				oServer.LastOrderID = new Random().Next(100000, 900000);
				oServer.IDeskConfig.CatalogFtpAddress = "127.0.0.1:" + ftp.Port;
				oServer.IDeskConfig.CatalogFtpUser = oServer.Laboratory.LaboratoryFtpUser = FtpTestServer.User;
				oServer.IDeskConfig.CatalogFtpPsw = oServer.Laboratory.LaboratoryFtpPassword = FtpTestServer.Password;
				oServer.Laboratory.LaboratoryPort = ftp.Port;
				oServer.IDeskConfig.TermsOfUse = "Condiciones del servicio";
				oServer.Save();

				WorkFlowHarness h = new WorkFlowHarness();
				h.Start();
				for (int i = 0; i < 100 && !((Control)h.Get("oPromoControl")).Visible; i++)
					WorkFlowHarness.Pump(100);
				Assert.True(((fenvavik.Catalog.iDeskDownloadCatalog)h.Get("downloadCatalogForm")).DownloadOK);
				Raise(h, "oPromoControl", "button1Clicked");
				Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

				// Two pictures as prints of the first size (10x15, 0.75 in the catalogue).
				Directory.CreateDirectory(sPictures);
				for (int i = 0; i < 2; i++)
					using (Bitmap b = new Bitmap(600, 400))
						b.Save(Path.Combine(sPictures, i + ".jpg"), ImageFormat.Jpeg);
				Raise(h, "oSelectModuleControl", "CopiasButtonClick");
				fenvavik.SelectFolder.SelectFolderController oFolder = (fenvavik.SelectFolder.SelectFolderController)h.Get("oSelectFolderControl");
				oFolder.InitialPath = sPictures;
				fenvavik.utils.SelectPicturesViewControl oPictures = Find<fenvavik.utils.SelectPicturesViewControl>(oFolder);
				oPictures.SetSelected(0, true);
				oPictures.SetSelected(1, true);
				WorkFlowHarness.Pump(1000);
				Raise(h, "oSelectFolderControl", "OnRight1Click");
				aCreated[1] = Path.Combine(sData, "WorkFolder/" + ((Order)h.Get("myOrder")).DealerOrderNumber);
				Find<ListBox>((Control)h.Get("oPrintProductControl")).SelectedIndex = 0;
				Raise(h, "oPrintProductControl", "ButtonRight1");
				Raise(h, "oPrintControl", "ButtonRight1");
				Raise(h, "oMoreProductsController", "FinishClick");
				Control oTerms = (Control)h.Get("oTermsOfUseControl");
				Assert.Equal("Condiciones del servicio", oTerms.Controls.Find("terms", true)[0].Text);
				// A folder left in Orders under the service's next number: that number's move fails.
				Directory.CreateDirectory(aCreated[3] = Path.Combine(sData, "Orders/" + (oServer.LastOrderID + 1)));
				File.WriteAllText(Path.Combine(aCreated[3], "iof.xml"), "");
				Raise(h, "oTermsOfUseControl", "ButtonRight1");

				// The cart: customer data and card payment; the order has the service's number.
				Control oCart = (Control)h.Get("oCartControl");
				string[] aCustomer = { "Ana", "Ruiz", "600000000" };
				for (int i = 0; i < 3; i++)
					Find<TextBox>(oCart, i).Text = aCustomer[i];
				ComboBox oPayment = Find<ComboBox>(oCart, 2);
				oPayment.SelectedIndex = oPayment.Items.IndexOf("Tarjeta");
				Raise(h, "oCartControl", "ButtonRight1Click");
				Control oSummary = (Control)h.Get("oSummaryControl");
				Assert.True(oSummary.Visible);
				Order oOrder = (Order)h.Get("myOrder");
				aCreated[2] = oOrder.IOFPath;
				Assert.Equal((oServer.LastOrderID + 2).ToString(), oOrder.DealerOrderNumber);
				Assert.True(Directory.Exists(oOrder.IOFPath));
				Assert.True(File.Exists(Path.Combine(aCreated[3], "iof.xml")));
				Assert.Equal(1.50, oOrder.OrderPriceAmount, 2);

				h.Answer(h.Translator.Literal("accept"), h.Translator.Literal("accept"));
				Raise(h, "oSummaryControl", "ButtonRight1");
				for (int i = 0; i < 100 && !oSummary.Visible; i++)
					WorkFlowHarness.Pump(100);
				Assert.Equal(2, h.Shown.Count);
				Assert.Contains(h.Translator.Literal("MSGNoClosePC"), (string)h.Shown[0]);
				Assert.Contains(h.Translator.Literal("MSGNoVirtualTPVOK"), (string)h.Shown[1]);
				Control oTpv = (Control)h.Get("oVirtualTPVControl");
				Assert.Equal(oServer.IDeskConfig.VirtualTpvUrlKo, Find<Browser.WebBrowser>(oTpv).Url);
				Assert.False(oTpv.Visible);
				Assert.True(oSummary.Visible);
				Assert.False(oOrder.Paid);
				Assert.Equal(oOrder.DealerOrderNumber + ":6", Assert.Single(ServerData.Load().OrderStatus));

				// Paid from the customer's prepaid account instead: the charge answers unpaid.
				Raise(h, "oSummaryControl", "ButtonRight2");
				oPayment.SelectedIndex = oPayment.Items.IndexOf("Cuenta");
				Find<TextBox>(oCart, 12).Text = Find<TextBox>(oCart, 13).Text = "cliente";
				Raise(h, "oCartControl", "ButtonRight1Click");
				h.Answer(h.Translator.Literal("accept"), h.Translator.Literal("accept"));
				Raise(h, "oSummaryControl", "ButtonRight1");
				Assert.Contains(h.Translator.Literal("MSGNoCompletePayment"), (string)h.Shown[h.Shown.Count - 1]);
				Assert.True(oSummary.Visible);
				Assert.Equal(50, ServerData.Load().FindCustomer("cliente").CustomerBalance);
			}
			finally
			{
				for (int i = 0; i < 3; i++)
					File.WriteAllBytes(aFiles[i], aSaved[i]);
				File.Delete(Path.Combine(sData, "catalog.zip"));
				foreach (string sFolder in aCreated)
					if (sFolder != "" && Directory.Exists(sFolder))
						Directory.Delete(sFolder, true);
			}
		}
	}
}
