using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using fenvavik.Burning;
using fenvavik.iDesk;
using fenvavik.OrderModel;
using fenvavik.SelectFolder;
using fenvavik.utils;
using fenvavik.utils.Database;
using FoxBurnerNet;
using Xunit;

/// <summary>
/// A prints order finished through WorkFlow3's handlers and sent by each send method of the
/// configuration, ending where sendOrder sends it.
/// </summary>
public class OrderSendMethodsTests
{
	[Fact]
	public void EachSendMethodSendsTheOrderWhereItBelongs() { WorkFlowHarness.Run("OrderSendMethodsTests.Send"); }

	private static string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;
	private static string sPictures;
	private static string sWork;
	private static ArrayList alAnswered = new ArrayList();
	private static bool bCancelFolder;

	private static T Find<T>(Control parent) where T : Control
	{
		foreach (Control c in parent.Controls)
		{
			T found = c as T ?? Find<T>(c);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// With the send method in config.xml, the user chooses prints of a picture, finishes the order,
	/// types the customer in the cart and clicks finish on the summary.
	/// </summary>
	private static WorkFlowHarness Finish(enumSendMethods method, params string[] answers)
	{
		string sConfig = sData + "Config/config.xml";
		Config oConfig = iDeskConfigManager.load(sConfig, "YOUR_PASSWORD", true);
		oConfig.SendMethod = method;
		iDeskConfigManager.save(oConfig, sConfig, "YOUR_PASSWORD", true);
		WorkFlowHarness h = new WorkFlowHarness();
		h.Start();
		return Order(h, answers);
	}

	/// <summary>
	/// The same user's next order, in the same run of the program.
	/// </summary>
	private static WorkFlowHarness Order(WorkFlowHarness h, params string[] answers)
	{
		Control oModule = (Control)h.Get("oSelectModuleControl");
		WorkFlowHarness.Raise(oModule, "CopiasButtonClick", oModule, EventArgs.Empty);
		SelectFolderController oFolder = (SelectFolderController)h.Get("oSelectFolderControl");
		oFolder.InitialPath = sPictures;
		Find<SelectPicturesViewControl>(oFolder).SetSelected(0, true);
		WorkFlowHarness.Raise(oFolder, "OnRight1Click", oFolder, EventArgs.Empty);
		Control oProduct = (Control)h.Get("oPrintProductControl");
		Find<ListBox>(oProduct).SelectedIndex = 0;
		WorkFlowHarness.Raise(oProduct, "ButtonRight1", oProduct, EventArgs.Empty);
		Control oPrint = (Control)h.Get("oPrintControl");
		WorkFlowHarness.Raise(oPrint, "ButtonRight1", oPrint, EventArgs.Empty);
		Control oMore = (Control)h.Get("oMoreProductsController");
		WorkFlowHarness.Raise(oMore, "FinishClick", oMore, EventArgs.Empty);
		Control oCart = (Control)h.Get("oCartControl");
		TabPage oCustomer = Find<TabPage>(oCart);
		for (int i = 0; i < 3; i++)
			oCustomer.Controls[2 * i + 1].Text = "Luis";
		WorkFlowHarness.Raise(oCart, "ButtonRight1Click", oCart, EventArgs.Empty);
		Control oSummary = (Control)h.Get("oSummaryControl");
		Assert.True(oSummary.Visible);
		h.Answer(answers);
		WorkFlowHarness.Raise(oSummary, "ButtonRight1", oSummary, EventArgs.Empty);
		return h;
	}

	private static string Number(WorkFlowHarness h)
	{
		return ((Order)h.Get("myOrder")).DealerOrderNumber;
	}

	/// <summary>
	/// The user at the dialogs: burns from the burn options, accepts the burner's message and
	/// chooses the folder sWork in the folder browser, or cancels it when bCancelFolder is set.
	/// </summary>
	private static void User(object sender, EventArgs e)
	{
		foreach (Form oForm in Application.OpenForms)
		{
			if (!oForm.Visible || alAnswered.Contains(oForm))
				continue;
			TreeView oTree = oForm.Modal ? Find<TreeView>(oForm) : null;
			if (oForm is BurnOptions)
				((BurnOptions)oForm).btnBurn.PerformClick();
			else if (oForm.GetType().Name == "MessageBoxForm")
				oForm.BeginInvoke(new EventHandler(Accept), oForm, EventArgs.Empty);
			else if (oTree != null && bCancelFolder)
				oForm.DialogResult = DialogResult.Cancel;
			else if (oTree != null)
			{
				((FolderBrowserDialog)oTree.GetType().GetField("parentDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oTree)).SelectedPath = sWork;
				Accept(oForm, e);
			}
			else
				continue;
			alAnswered.Add(oForm);
			return;
		}
	}

	private static void Accept(object sender, EventArgs e)
	{
		((Form)sender).DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// Whether the sending window lists the order as sent.
	/// </summary>
	private static bool Sent(WorkFlowHarness h)
	{
		ListView lv = (ListView)((Form)h.Get("ftpSend")).Controls.Find("lvHistorial", true)[0];
		return lv.FindItemWithText(Number(h)) != null;
	}

	/// <summary>
	/// FOLDER copies the order to SendFolder; FTP queues it in SendOrders and the sending window
	/// uploads it to the laboratory's server of the database; CDROM shows the output screen, where
	/// CD burns it on the burner and Folder copies it to the folder chosen and marks it sent (two CD
	/// orders and a folder order in one run), or to the desktop when the folder browser is cancelled;
	/// PRINT and PDF copy it to SendPrint and SendPDF and show the sending window. Each ends on module
	/// choice. The program also starts with the FTP over HTTPS method.
	/// </summary>
	public static void Send()
	{
		string sConfig = File.ReadAllText(sData + "Config/config.xml");
		byte[] aDB = File.ReadAllBytes(sData + "iDesk.db");
		sWork = Path.Combine(Path.GetTempPath(), "osm" + Guid.NewGuid().ToString("N"));
		sPictures = Path.Combine(sWork, "pictures");
		Directory.CreateDirectory(sPictures);
		using (Bitmap b = new Bitmap(1800, 1200))
			b.Save(Path.Combine(sPictures, "foto.jpg"), ImageFormat.Jpeg);
		ArrayList alNumbers = new ArrayList();
		try
		{
			WorkFlowHarness h = Finish(enumSendMethods.FOLDER);
			alNumbers.Add(Number(h));
			Assert.True(File.Exists(sData + "SendFolder/" + Number(h) + "/iof.xml"));
			Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

			using (FtpTestServer server = new FtpTestServer())
			{
				AccessDatabase bd = new AccessDatabase(String.Format("Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password={1}", sData + "iDesk.db", "YOUR_PASSWORD"));
				bd.DoNonQuery("UPDATE ODLABORATORIES SET LaboratoryFtpUser = ?, LaboratoryFtpPassword = ?, LaboratoryPort = ?", FtpTestServer.User, FtpTestServer.Password, server.Port);
				bd.Disconnect();
				h = Finish(enumSendMethods.FTP, "");
				alNumbers.Add(Number(h));
				string sEnd = Path.Combine(server.Root, Number(h) + "/end.xml");
				for (int i = 0; i < 100 && !File.Exists(sEnd); i++)
					WorkFlowHarness.Pump(100);
				Assert.True(File.Exists(Path.Combine(server.Root, Number(h) + "/imx00000000.jpg")));
				Assert.True(File.Exists(sEnd));
				Assert.True(Sent(h));
			}

			Burner.DrivesRoot = Path.Combine(sWork, "drives");
			Burner.InsertDisc("E", "CD-R");
			System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer();
			oTimer.Interval = 300;
			oTimer.Tick += new EventHandler(User);
			oTimer.Start();
			h = Finish(enumSendMethods.CDROM);
			alNumbers.Add(Number(h));
			Control oOutput = (Control)h.Get("oOutputController");
			Assert.True(oOutput.Visible);
			((Button)oOutput.Controls[2]).PerformClick();
			Assert.EndsWith(Number(h) + "/iof.xml", Directory.GetFiles(Burner.GetDrivePath("E"), "iof.xml", SearchOption.AllDirectories)[0]);
			Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

			Burner.InsertDisc("E", "CD-R");
			h = Order(h);
			alNumbers.Add(Number(h));
			Assert.True(oOutput.Visible);
			((Button)oOutput.Controls[2]).PerformClick();
			Assert.EndsWith(Number(h) + "/iof.xml", Directory.GetFiles(Burner.GetDrivePath("E"), "iof.xml", SearchOption.AllDirectories)[0]);
			Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

			h = Order(h);
			alNumbers.Add(Number(h));
			((Button)oOutput.Controls[3]).PerformClick();
			Assert.True(File.Exists(Path.Combine(sWork, Number(h) + "/imx00000000.jpg")));
			Assert.True(File.Exists(sData + "Orders/" + Number(h) + "/end.xml"));
			Assert.True(Sent(h));
			Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

			bCancelFolder = true;
			h = Order(h);
			alNumbers.Add(Number(h));
			((Button)oOutput.Controls[3]).PerformClick();
			Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Number(h) + "/imx00000000.jpg")));
			Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);

			foreach (enumSendMethods eMethod in new enumSendMethods[] { enumSendMethods.PRINT, enumSendMethods.PDF })
			{
				h = Finish(eMethod);
				alNumbers.Add(Number(h));
				Assert.True(File.Exists(String.Format("{0}Send{1}/{2}/iof.xml", sData, eMethod == enumSendMethods.PRINT ? "Print" : "PDF", Number(h))));
				Assert.True(((Form)h.Get("ftpSend")).Visible);
				((Form)h.Get("ftpSend")).Hide();
			}

			Config oConfig = iDeskConfigManager.load(sData + "Config/config.xml", "YOUR_PASSWORD", true);
			oConfig.SendMethod = enumSendMethods.ftp_https;
			iDeskConfigManager.save(oConfig, sData + "Config/config.xml", "YOUR_PASSWORD", true);
			new WorkFlowHarness().Start();
		}
		finally
		{
			File.WriteAllText(sData + "Config/config.xml", sConfig);
			File.WriteAllBytes(sData + "iDesk.db", aDB);
			Directory.Delete(sWork, true);
			foreach (string sNumber in alNumbers)
				foreach (string sFolder in new string[] { "Orders/", "SendFolder/", "SendOrders/", "SendCD/", "SendPrint/", "SendPDF/", Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "/" })
					if (Directory.Exists(Path.Combine(sData, sFolder + sNumber)))
						Directory.Delete(Path.Combine(sData, sFolder + sNumber), true);
		}
	}
}
