using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.OrderModel;
using Xunit;

/// <summary>
/// A prints order through WorkFlow3 (each scenario in a child process, WorkFlowHarness): from
/// module choice to the order sent, the ways back, and the summary's print.
/// </summary>
public class OrderPrintsFlowTests
{
	[Fact]
	public void PrintsOrderIsRegisteredOptimisedAndSent() { WorkFlowHarness.Run("OrderPrintsFlowTests.Prints"); }

	[Fact]
	public void GoingBackLandsWhereEachHandlerSays() { WorkFlowHarness.Run("OrderPrintsFlowTests.Back"); }

	[Fact]
	public void SummaryPrintButtonPrintsTheOrder() { WorkFlowHarness.Run("OrderPrintsFlowTests.PrintSummary"); }

	private static string Data(string path)
	{
		return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), path);
	}

	/// <summary>
	/// A private field of a screen.
	/// </summary>
	private static object F(object screen, string field)
	{
		return screen.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
	}

	private static void Click(object screen, string button)
	{
		((Button)F(screen, button)).PerformClick();
	}

	private static bool Shown(WorkFlowHarness h, string screen)
	{
		return ((Control)h.Get(screen)).Visible;
	}

	/// <summary>
	/// Runs a scenario on a started workflow with a folder of three 3000x2000 pictures, and puts
	/// back config.xml and iDesk.db (which the order changes) at its end.
	/// </summary>
	private static void WithPictures(Action<WorkFlowHarness, string> scenario)
	{
		string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sFolder);
		byte[] aConfig = File.ReadAllBytes(Data("Config/config.xml"));
		byte[] aDb = File.ReadAllBytes(Data("iDesk.db"));
		WorkFlowHarness h = new WorkFlowHarness();
		try
		{
			for (int i = 0; i < 3; i++)
				using (Bitmap b = new Bitmap(3000, 2000))
					b.Save(Path.Combine(sFolder, String.Format("p{0}.jpg", i)), ImageFormat.Jpeg);
			h.Start();
			scenario(h, sFolder);
		}
		finally
		{
			h.Stop();
			File.WriteAllBytes(Data("Config/config.xml"), aConfig);
			File.WriteAllBytes(Data("iDesk.db"), aDb);
			Directory.Delete(sFolder, true);
		}
	}

	/// <summary>
	/// Module choice → prints → the folder → the first two pictures → "next": the print size screen.
	/// </summary>
	private static void ChoosePictures(WorkFlowHarness h, string folder)
	{
		WorkFlowHarness.Raise(h.Get("oSelectModuleControl"), "CopiasButtonClick", null, EventArgs.Empty);
		object oFolder = h.Get("oSelectFolderControl");
		oFolder.GetType().GetProperty("InitialPath").SetValue(oFolder, folder, null);
		fenvavik.utils.SelectPicturesViewControl oPictures = (fenvavik.utils.SelectPicturesViewControl)F(oFolder, "m_oPictures");
		oPictures.SetSelected(0, true);
		oPictures.SetSelected(1, true);
		Click(oFolder, "m_btnRight1");
		WorkFlowHarness.Pump(300);
	}

	/// <summary>
	/// The first size (its paper shown with it), accepted; then copies of every picture, modified.
	/// </summary>
	private static void ChooseSizeAndCopies(WorkFlowHarness h, int copies)
	{
		object oProduct = h.Get("oPrintProductControl");
		((ListBox)F(oProduct, "m_oProducts")).SelectedIndex = 0;
		Click(oProduct, "m_oAccept");
		object oPrint = h.Get("oPrintControl");
		Click(oPrint, "m_oSelectAll");
		((NumericUpDown)F(oPrint, "m_oCopies")).Value = copies;
		Click(oPrint, "m_oModify");
	}

	/// <summary>
	/// Accept prints, finish on more products, the customer typed in the cart, "next".
	/// </summary>
	private static void ToSummary(WorkFlowHarness h)
	{
		Click(h.Get("oPrintControl"), "m_oAccept");
		Assert.True(Shown(h, "oMoreProductsController"));
		WorkFlowHarness.Raise(h.Get("oMoreProductsController"), "FinishClick", null, EventArgs.Empty);
		Assert.True(Shown(h, "oCartControl"));
		object oCart = h.Get("oCartControl");
		TextBox[] aFields = (TextBox[])F(oCart, "m_aFields");
		aFields[0].Text = "Ana";
		aFields[1].Text = "Ruiz";
		aFields[2].Text = "600100200";
		Click(oCart, "m_oNext");
		Assert.True(Shown(h, "oSummaryControl"));
	}

	/// <summary>
	/// Two of three pictures, three copies each of the first size with margin, a cash order: on finish it is
	/// registered in Orders, its photos reduced for the print, copied by the shipped method
	/// (folder) to SendFolder, and module choice is back for a new order.
	/// </summary>
	public static void Prints()
	{
		WithPictures(delegate (WorkFlowHarness h, string folder)
		{
			ChoosePictures(h, folder);
			Assert.True(Shown(h, "oPrintProductControl"));
			((RadioButton)F(h.Get("oPrintProductControl"), "m_oWithMargin")).Checked = true;
			ChooseSizeAndCopies(h, 3);
			Order oOrder = (Order)h.Get("myOrder");
			Assert.Equal(6, oOrder.JobList[0].PrintsRequested);
			Assert.Equal("BESTFIT", oOrder.JobList[0].PrintAdjust);
			ToSummary(h);
			Assert.Equal("Ana", oOrder.Customer.CustomerName);
			Assert.Equal(PaymentMethod.enumPaymentMethod.LocalPayOrCash, oOrder.PaymentMethod.PaymentType);
			WorkFlowHarness.Raise(h.Get("oSummaryControl"), "ButtonRight1", null, EventArgs.Empty);

			string sOrder = Data("Orders/" + oOrder.DealerOrderNumber);
			string sIof = File.ReadAllText(Path.Combine(sOrder, "iof.xml"));
			Assert.Contains("<PrintsRequested>6</PrintsRequested>", sIof);
			Assert.Contains("<CustomerName>Ana</CustomerName>", sIof);
			string[] aPhotos = Directory.GetFiles(sOrder, "*.jpg");
			Assert.Equal(2, aPhotos.Length);
			string sSent = Data("SendFolder/" + oOrder.DealerOrderNumber);
			Assert.Equal(enumSendMethods.FOLDER, ((Config)h.Get("oConfig")).SendMethod);
			Assert.True(File.Exists(Path.Combine(sSent, "iof.xml")));
			foreach (string sPhoto in aPhotos)
			{
				using (Bitmap b = new Bitmap(sPhoto))
					Assert.Equal(new Size(903, 602), b.Size);
				Assert.Equal(new FileInfo(sPhoto).Length, new FileInfo(Path.Combine(sSent, Path.GetFileName(sPhoto))).Length);
			}
			Assert.True(Shown(h, "oSelectModuleControl"));
			Assert.False(Shown(h, "oSummaryControl"));
		});
	}

	/// <summary>
	/// Print cancel asks (no: the print screen stays), then goes to module choice with the order
	/// kept and its prints dropped; summary back takes the pick-up cost off and shows the cart;
	/// cart back (offline) asks as terms refused do: no keeps the cart, yes drops the order and
	/// shows module choice only.
	/// </summary>
	public static void Back()
	{
		WithPictures(delegate (WorkFlowHarness h, string folder)
		{
			string sYes = h.Translator.Literal("LocaleYes"), sNo = h.Translator.Literal("LocaleNon");
			ChoosePictures(h, folder);
			ChooseSizeAndCopies(h, 1);
			h.Answer(sNo);
			Click(h.Get("oPrintControl"), "m_oCancel");
			Assert.True(Shown(h, "oPrintControl"));
			h.Answer(sYes);
			Click(h.Get("oPrintControl"), "m_oCancel");
			Assert.True(Shown(h, "oSelectModuleControl"));
			Assert.False(Shown(h, "oPrintControl"));
			Assert.Empty(((Order)h.Get("myOrder")).JobList);

			ChoosePictures(h, folder);
			ChooseSizeAndCopies(h, 1);
			ToSummary(h);
			Order oOrder = (Order)h.Get("myOrder");
			double dAmount = oOrder.OrderPriceAmount - (oOrder.PickOrSend == "PICK" ? oOrder.PickPoint.PickPointCost : 0);
			WorkFlowHarness.Raise(h.Get("oSummaryControl"), "ButtonRight2", null, EventArgs.Empty);
			Assert.True(Shown(h, "oCartControl"));
			Assert.False(Shown(h, "oSummaryControl"));
			Assert.Equal(dAmount, oOrder.OrderPriceAmount);

			h.Answer(sNo, sYes);
			Click(h.Get("oCartControl"), "m_oBack");
			Assert.True(Shown(h, "oCartControl"));
			Assert.Same(oOrder, h.Get("myOrder"));
			Click(h.Get("oCartControl"), "m_oBack");
			Assert.Null(h.Get("myOrder"));
			foreach (Control oView in ((Form)h.Get("myForm")).Controls)
				Assert.Equal(oView == h.Get("oSelectModuleControl"), oView.Visible);
		});
	}

	/// <summary>
	/// The summary's print button prints the order (named by its number) through PrintModule.
	/// </summary>
	public static void PrintSummary()
	{
		WithPictures(delegate (WorkFlowHarness h, string folder)
		{
			ChoosePictures(h, folder);
			ChooseSizeAndCopies(h, 2);
			ToSummary(h);
			Pages oPages = new Pages();
			PrintModule.PrintModule.DefaultPrintController = oPages;
			WorkFlowHarness.Raise(h.Get("oSummaryControl"), "ButtonRight3", null, EventArgs.Empty);
			Assert.Equal(1, oPages.Count);
			Assert.Equal(((Order)h.Get("myOrder")).DealerOrderNumber, oPages.Document);
			Assert.True(Shown(h, "oSummaryControl"));
		});
	}

	/// <summary>
	/// A printer that draws the pages on a bitmap and counts them.
	/// </summary>
	private class Pages : PrintController
	{
		public int Count;
		public string Document;

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			Count++;
			Document = document.DocumentName;
			return Graphics.FromImage(new Bitmap(850, 1100));
		}
	}
}
