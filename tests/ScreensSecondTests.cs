/*
 * Tests that dock the print size chooser, the print console, the more-products list, the order
 * output, the cart and the summary screens one at a time into a single visible window. Each test
 * works them through their controls, selecting entries, typing into fields and clicking buttons,
 * then checks the Order and the labels they fill. Each test gets a new window and its own copy of
 * the Data folder's database from the constructor, and Dispose removes both. Small helpers search
 * the control tree by type and text. A WinForms timer answers the modal confirmation that a delete
 * opens.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.iDeskCart;
using fenvavik.iDeskMoreProducts;
using fenvavik.iDeskOrderOutput;
using fenvavik.iDeskPrint;
using fenvavik.iDeskPrintProduct;
using fenvavik.iDeskSummary;
using fenvavik.OrderManager;
using fenvavik.OrderModel;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.ProfessionalAlbumModel;
using fenvavik.utils;
using fenvavik.utils.Database;
using Xunit;

/// <summary>
/// Tests in this collection run one after another, because they all drive shown windows and the
/// message loop.
/// </summary>
[CollectionDefinition("ScreensSecond", DisableParallelization = true)]
public class ScreensSecondCollection
{
}

/// <summary>
/// The print size, print, more products, order output, cart and summary screens, driven as
/// the workflow drives them, shown in a window.
/// </summary>
[Collection("ScreensSecond")]
public class ScreensSecondTests : IDisposable
{
	/// <summary>
	/// The Data folder next to the test output holds the database, the images and each screen's
	/// configuration XML.
	/// </summary>
	private static readonly string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
	private Form oHost = new Form();
	private string sFile;
	private AccessDatabase bd;

	public ScreensSecondTests()
	{
		oHost.Size = new Size(1000, 700);
		oHost.Show();
		// The GUID name gives each test its own copy of the database, so iDesk.db itself is never
		// written to.
		sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
		File.Copy(Path.Combine(sData, "iDesk.db"), sFile);
		bd = new AccessDatabase(String.Format("Data Source={0}", sFile));
	}

	/// <summary>
	/// Disconnect comes before File.Delete, so the connection no longer holds the copy when it is
	/// deleted.
	/// </summary>
	public void Dispose()
	{
		oHost.Dispose();
		bd.Disconnect();
		File.Delete(sFile);
	}

	/// <summary>
	/// Counts how often any event with the EventHandler signature is raised. Tests use it to check
	/// that a button raised its event exactly once.
	/// </summary>
	private class Counter
	{
		public int Count;
		public void Handle(object sender, EventArgs e) { Count++; }
	}

	// Shows a screen in the window, as WorkFlow3.LoadControl and Show do.
	private Control Show(Control screen)
	{
		// Clear removes the previous screen, so later searches see only this one. DoEvents lets
		// the screen lay out and load before the test reads it.
		screen.Dock = DockStyle.Fill;
		oHost.Controls.Clear();
		oHost.Controls.Add(screen);
		screen.Show();
		Application.DoEvents();
		return screen;
	}

	/// <summary>
	/// Depth-first search that checks a control before its children and returns the first match. A
	/// null text matches any control. StartsWith lets "Copia 10x15" find an entry whose text
	/// continues after the size.
	/// </summary>
	private static T Find<T>(Control root, string text) where T : Control
	{
		foreach (Control c in root.Controls)
		{
			if (c is T && (text == null || c.Text == text || c.Text.StartsWith(text)))
				return (T)c;
			T found = Find<T>(c, text);
			if (found != null)
				return found;
		}
		return null;
	}

	private static void Click(Control root, string text)
	{
		// If no button matches, Find returns null and this line throws, which fails the test.
		Find<Button>(root, text).PerformClick();
		Application.DoEvents();
	}

	// Chooses the entry shown as text in whichever list holds it.
	private static void Select(Control root, string text)
	{
		// Looks at every combo box in the tree and selects the entry whose ToString equals the
		// text exactly. If several combos hold that text, each of them is set.
		foreach (Control c in root.Controls)
		{
			ComboBox combo = c as ComboBox;
			if (combo != null)
				for (int i = 0; i < combo.Items.Count; i++)
					if (combo.Items[i].ToString() == text)
						combo.SelectedIndex = i;
			Select(c, text);
		}
	}

	// The text box beside the label named.
	private static TextBox Field(Control root, string label)
	{
		Label l = Find<Label>(root, label);
		// Relies on the text box coming directly after its label in the parent's Controls. Any
		// other layout throws here, either on the index or on the cast.
		return (TextBox)l.Parent.Controls[l.Parent.Controls.IndexOf(l) + 1];
	}

	// A label placed on the screen itself (not in a tab) with the text.
	private static Label Direct(Control root, string text)
	{
		// Looks only at direct children and needs an exact text match, unlike Find.
		foreach (Control c in root.Controls)
			if (c is Label && c.Text == text)
				return (Label)c;
		return null;
	}

	// Picks the print console's lines of the pictures named, sets size and copies and applies them.
	private static void Modify(Control print, string picture, string size, int copies, string button)
	{
		// Selects the matching line and deselects all the others, so the button acts on that
		// picture alone.
		foreach (ListViewItem item in Find<ListView>(print, null).Items)
			item.Selected = item.Text == picture;
		Select(print, size);
		// Find returns the first NumericUpDown in the tree, which is taken to be the copies box.
		Find<NumericUpDown>(print, null).Value = copies;
		Click(print, button);
	}

	// Answers OK to the next modal message box.
	private void AnswerOk(object sender, EventArgs e)
	{
		// Sets DialogResult on the first open modal form, which closes it. The handler runs from a
		// timer tick, and ticks still fire inside the dialog's own message loop.
		for (int i = 0; i < Application.OpenForms.Count; i++)
			if (Application.OpenForms[i].Modal)
			{
				Application.OpenForms[i].DialogResult = DialogResult.OK;
				return;
			}
	}

	private iDeskPrintController LoadPrint(Hashtable prices, Hashtable prints, Order order, params int[] sizes)
	{
		iDeskPrintLocalization loc = new iDeskPrintLocalization();
		// These texts must match the button and label texts the tests search for, such as
		// "Modificar", "Borrar", "Aceptar" and "Poca calidad".
		loc.LocaleModifyChart = "Modificar"; loc.LocaleDeleteCopies = "Borrar"; loc.LocaleButtonRight1 = "Aceptar";
		loc.LocaleOKQualityAll = "OK"; loc.LocaleNoQualitys = "Poca calidad"; loc.LocaleNoQualityAll = "Ninguna";
		loc.LocalePapers.Add(4, "Brillo");
		iDeskPrintController print = new iDeskPrintController(Path.Combine(sData, "Img"),
			(iDeskPrintAppearance)ConfigManager.Load(Path.Combine(sData, "Config/iDeskPrint/iDeskPrintConfig.xml"), typeof(iDeskPrintAppearance)),
			loc, new iDeskMessageBoxController(sData, new iDeskMessageBoxAppearance()));
		ProductAdjust[] adjust = new ProductAdjust[] { new ProductAdjust("FILL"), new ProductAdjust("BESTFIT") };
		print.Prices = prices;
		print.Prints = prints;
		print.Order = order;
		print.Adjust = adjust;
		Hashtable images = new Hashtable();
		// The sizes come in width, height pairs. For example, 1800,1200,600,400 gives image Id 1
		// (imx00000000.jpg, foto1.jpg, 1800x1200) and Id 2 (imx00000001.jpg, foto2.jpg, 600x400).
		// An odd number of values throws on sizes[i + 1].
		for (int i = 0; i < sizes.Length; i += 2)
		{
			ImageDisplayInfo image = new ImageDisplayInfo();
			image.Bitmap = new Bitmap(48, 32);
			image.Id = i / 2 + 1;
			image.Name = String.Format("imx{0:D8}.jpg", i / 2);
			image.OriginalName = String.Format("foto{0}.jpg", i / 2 + 1);
			image.Width = sizes[i];
			image.Height = sizes[i + 1];
			images.Add(image.Id, image);
		}
		print.Images = images;
		return print;
	}

	[Fact]
	public void TwoPicturesAtTwoSizesGiveJobsFramesAndTierPrices()
	{
		// WorkFlow3.startModule: the hash tables from the database.
		Hashtable prices = new Hashtable();
		Hashtable prints = new Hashtable();
		// The prints are sorted by width and then height, and Orden records each one's position.
		// Both tables are keyed by the product code.
		Print[] all = new fenvavik.PRBDManager.Prints.PrintControl(bd).findAllPrintsOrderBy("PRPRINTS.PRINTWIDTH asc, PRPRINTS.PRINTHEIGHT asc");
		for (int i = 0; i < all.Length; i++)
		{
			all[i].Orden = i;
			prints.Add(all[i].CodigoProducto, all[i]);
			prices.Add(all[i].CodigoProducto, new fenvavik.PRBDManager.Prizes.PrizeControl(bd).findPrizesByProductCode(all[i].CodigoProducto));
		}
		Order order = new Order();
		// The order starts with an empty JobList, so every job comes from the console.
		order.JobList = new Job[0];
		iDeskPrintProductLocalization ploc = new iDeskPrintProductLocalization();
		ploc.LocaleButtonRight1 = "Aceptar"; ploc.LocalePaperBrillo = "Brillo";
		iDeskPrintProductController product = new iDeskPrintProductController(Path.Combine(sData, "Img"), ploc,
			(iDeskPrintProductAppearance)ConfigManager.Load(Path.Combine(sData, "Config/PrintProduct/PrintProductConfig.xml"), typeof(iDeskPrintProductAppearance)));
		iDeskPrintController print = LoadPrint(prices, prints, order, 1800, 1200, 600, 400);
		product.Prices = prices;
		product.Prints = prints;
		product.Order = order;
		// With nothing selected, Aceptar is expected to be disabled until a size is picked.
		product.UnselectAll();
		Show(product);
		ListBox sizes = Find<ListBox>(product, null);
		Assert.False(Find<Button>(product, "Aceptar").Enabled);
		sizes.SelectedIndex = 0;
		// Because of the width-then-height sort, the first entry is expected to be the 10x15 gloss
		// copy.
		Assert.StartsWith("Copia 10x15  Brillo", sizes.Text);
		// DeskPrintProduct_ButtonRight1
		Counter accepted = new Counter();
		product.ButtonRight1 += new EventHandler(accepted.Handle);
		Click(product, "Aceptar");
		Assert.Equal(1, accepted.Count);
		// The chosen product is handed to the console, as happens after the chooser's
		// ButtonRight1.
		print.myPrint = product.SelectedProduct;
		Show(print);
		Assert.Equal(0.60, order.OrderPriceAmount, 2);

		Modify(print, "foto1.jpg", "Copia 10x15", 60, "Modificar");
		Modify(print, "foto2.jpg", "Copia 20x30", 2, "Modificar");
		Assert.Equal("Brillo", Find<ListView>(print, null).Items[0].SubItems[2].Text);
		Assert.Equal(2, order.FrameList.Length);
		Assert.Equal("imx00000001.jpg", order.FrameList[1].ImageID);
		Assert.Equal(2, order.JobList.Length);
		Assert.Equal(2, order.NumberOfJobs);
		Assert.Equal("P10x15", order.JobList[0].LocalProductCode);
		Assert.Equal(60, order.JobList[0].PrintsRequested);
		// With 60 copies at 12.00 and a 20x30 job that brings the total to 17.00, the 20x30 job
		// costs 5.00.
		Assert.Equal(12.00, order.JobList[0].JobPrice, 2);
		Assert.Equal("P20x30", order.JobList[1].LocalProductCode);
		// Each job points to its frame by FrameInternalID. Here the 20x30 job uses the second
		// frame.
		Assert.Equal(order.FrameList[1].FrameID, order.JobList[1].FramesJobList[0].FrameInternalID);
		Assert.Equal(17.00, order.OrderPriceAmount, 2);
		// 600 pixels on 30 cm is too few for the size.
		Assert.NotNull(Find<Label>(print, "Poca calidad"));

		// The timer is started before Modify because clicking "Borrar" opens a modal dialog, and
		// Click blocks until that dialog closes.
		System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
		answer.Interval = 300;
		answer.Tick += new EventHandler(AnswerOk);
		answer.Start();
		Modify(print, "foto2.jpg", "Copia 20x30", 2, "Borrar");
		answer.Stop();
		Assert.Single(order.JobList);
		Assert.Single(order.FrameList);
		// Removing the 5.00 job leaves 17.00 - 5.00 = 12.00.
		Assert.Equal(12.00, order.OrderPriceAmount, 2);

		Counter done = new Counter();
		print.ButtonRight1 += new EventHandler(done.Handle);
		Click(print, "Aceptar");
		Assert.Equal(1, done.Count);
		print.ClearImages();
		// ClearImages removes every job from the order.
		Assert.Empty(order.JobList);
	}

	[Fact]
	public void MandatoryTiersChargeStartedBlocksOfTheFirstTier()
	{
		Print p = new Print();
		p.CodigoProducto = "T10"; p.ProductName = "Tira"; p.PrintWidth = 100; p.PrintHeight = 100;
		// The tiers are stored out of order, with the 11–20 tier first. getPrimerTramo must still
		// return the tier that starts at 1.
		Price second = new Price(); second.PriceFrom = 11; second.PriceTo = 20; second.PriceNumericalValue = 5;
		Price first = new Price(); first.PriceFrom = 1; first.PriceTo = 10; first.PriceNumericalValue = 3;
		Hashtable prices = new Hashtable(); prices.Add("T10", new Price[] { second, first });
		Hashtable prints = new Hashtable(); prints.Add("T10", p);
		Order order = new Order();
		Job album = new Job(); album.JobPrice = 20;
		order.JobList = new Job[] { album };
		iDeskPrintController print = LoadPrint(prices, prints, order, 100, 100);
		print.myPrint = p;
		Show(print);
		Modify(print, "foto1.jpg", "Tira", 15, "Modificar");
		Assert.Same(first, print.getPrimerTramo);
		Assert.Equal(enumBilling.TRAMOS, print.getPrimerTramo.BillingMode);
		// Fifteen copies start two blocks of ten in the first tier: 2 × 3 = 6.0. Adding the
		// existing album job at 20 gives an order total of 26.0.
		Assert.Equal(6.0, order.JobList[1].JobPrice, 2);
		Assert.Equal(26.0, order.OrderPriceAmount, 2);
	}

	private static Order OrderOf(double[] prices)
	{
		Order order = new Order();
		order.JobList = new Job[prices.Length];
		for (int i = 0; i < prices.Length; i++)
		{
			order.JobList[i] = new Job();
			order.JobList[i].ProductName = "Producto " + i;
			order.JobList[i].PrintsRequested = i + 1;
			order.JobList[i].JobPrice = prices[i];
			order.JobList[i].UnitPrice = prices[i] / (i + 1);
		}
		return order;
	}

	[Fact]
	public void MoreProductsListsTheOrderAndRaisesAddMoreAndFinish()
	{
		iDeskMoreProductsLocalization loc = new iDeskMoreProductsLocalization();
		loc.AddProductTitle = "Añadir"; loc.EndOrderTitle = "Terminar"; loc.ProductListTotal = "Total";
		iDeskMoreProductsController more = new iDeskMoreProductsController(Path.Combine(sData, "Img"), loc,
			(iDeskMoreProductsAppearance)ConfigManager.Load(Path.Combine(sData, "Config/MoreProducts/MoreProductsConfig.xml"), typeof(iDeskMoreProductsAppearance)));
		Counter add = new Counter(), finish = new Counter();
		more.AddMoreClick += new EventHandler(add.Handle);
		more.FinishClick += new EventHandler(finish.Handle);
		more.Order = OrderOf(new double[] { 12, 5 });
		Show(more);
		Assert.Equal(2, Find<ListView>(more, null).Items.Count);
		// The total is formatted in the current culture: 12 + 5 = 17.00.
		Assert.NotNull(Find<Label>(more, "Total " + 17.0.ToString("0.00")));
		Click(more, "Añadir");
		Click(more, "Terminar");
		Assert.Equal(1, add.Count);
		Assert.Equal(1, finish.Count);
		more.VisibleAddMore = false;
		// Find does not check visibility, so the hidden button is still found and its Visible flag
		// can be asserted.
		Assert.False(Find<Button>(more, "Añadir").Visible);
	}

	[Fact]
	public void OrderOutputRaisesSaveToCDAndToFolderWithSelectedSet()
	{
		iDeskOrderOutputLocalization loc = new iDeskOrderOutputLocalization();
		loc.SaveToCDTitle = "CD"; loc.SaveToFolderTitle = "Carpeta";
		iDeskOrderOutputController output = new iDeskOrderOutputController(Path.Combine(sData, "Img"), loc,
			(iDeskOrderOutputAppearance)ConfigManager.Load(Path.Combine(sData, "Config/OrderOutput/OrderOutputConfig.xml"), typeof(iDeskOrderOutputAppearance)));
		Counter cd = new Counter(), folder = new Counter();
		output.SaveCDClick += new EventHandler(cd.Handle);
		output.SaveFolderClick += new EventHandler(folder.Handle);
		Show(output);
		Click(output, "Carpeta");
		Assert.Equal(1, folder.Count);
		Assert.Equal(OutputTypes.Folder, output.selected);
		Click(output, "CD");
		Assert.Equal(1, cd.Count);
		Assert.Equal(OutputTypes.CDRom, output.selected);
	}

	/// <summary>
	/// Records the login that the cart passed to CheckLoginPassword.
	/// </summary>
	private string sLogin;

	// WorkFlow3.Cart_CheckLoginPassword: a valid login fills the cart's customer.
	private bool CheckLogin(string login, string password, ref string mesg)
	{
		sLogin = login;
		oCart.Order.Customer = new Customer();
		oCart.Order.Customer.CustomerName = "Ana";
		mesg = "Cliente válido";
		return true;
	}

	/// <summary>
	/// Kept as a field so that CheckLogin can reach the cart's order.
	/// </summary>
	private iDeskCartControler oCart;

	[Fact]
	public void CartChecksCustomerDataAndFillsTheOrder()
	{
		iDeskCartLocalization loc = new iDeskCartLocalization();
		loc.LocaleFirstName = "Nombre"; loc.LocaleLastName = "Apellidos"; loc.LocaleTelephoneNumber = "Teléfono";
		loc.LocaleAddress = "Dirección"; loc.LocaleCity = "Ciudad"; loc.LocalePostalCode = "CP";
		loc.LocaleUser = "Usuario"; loc.LocaleEntrega = "Entrega"; loc.LocaleCheck = "Comprobar";
		oCart = new iDeskCartControler(Path.Combine(sData, "Img"),
			(iDeskCartAppearance)ConfigManager.Load(Path.Combine(sData, "Config/Cart/Cart.xml"), typeof(iDeskCartAppearance)), loc);
		oCart.CheckLoginPassword += new OnCheckLogPass(CheckLogin);
		// WorkFlow3.TermsOfUse_ButtonRightAction
		Dealer dealer = DealerManager.loadDealer(1, bd);
		Order order = new Order();
		order.Customer = CustomerManager.loadCustomer(bd);
		// The order starts as a pickup with the dealer's first pick point, delivery method and
		// payment method.
		order.PickOrSend = "PICK";
		order.PickPoint = dealer.PickPointList[0];
		order.DeliveryMethod = dealer.DeliveryMethodList[0];
		order.PaymentMethod = dealer.PaymentMethodList[0];
		oCart.Dealer = dealer;
		oCart.Order = order;
		Show(oCart);

		// With the name empty, the check fails and the name label turns red.
		Assert.False(oCart.checkCustomerData());
		Assert.Equal(Color.Red, Direct(oCart, "Nombre").ForeColor);
		Field(oCart, "Nombre").Text = "Luis";
		Field(oCart, "Apellidos").Text = "Pérez";
		// With the name and surname filled, the check still fails until a phone number is given.
		Assert.False(oCart.checkCustomerData());
		Assert.NotNull(Direct(oCart, "Teléfono"));
		Field(oCart, "Teléfono").Text = "600000000";
		Assert.True(oCart.checkCustomerData());
		Assert.True(oCart.checkPickpointSelected());

		// Choosing delivery switches the order to "SEND", after which the address becomes
		// required.
		Find<RadioButton>(oCart, "Entrega").Checked = true;
		Assert.Equal("SEND", order.PickOrSend);
		Assert.False(oCart.checkAddressData());
		Assert.NotNull(Direct(oCart, "Dirección"));
		// Choosing the second delivery method writes DealerDeliveryMethodList[1] into the order.
		// The surname check confirms that the fields write straight into the order's customer.
		Select(oCart, "Mensajería");
		Assert.Same(dealer.DeliveryMethodList[1], order.DeliveryMethod);
		Assert.Same(order, oCart.Order);
		Assert.Equal("Pérez", order.Customer.CustomerSurname);
		Assert.Same(dealer.PaymentMethodList[0], order.PaymentMethod);

		Field(oCart, "Usuario").Text = "ana";
		// Opens the tab that holds "Comprobar". PerformClick does nothing on a control that cannot
		// be selected, such as one on a hidden tab page.
		Find<TabControl>(oCart, null).SelectedIndex = 3;
		Click(oCart, "Comprobar");
		Assert.Equal("ana", sLogin);
		Assert.NotNull(Find<Label>(oCart, "Cliente válido"));
		// After the check, the new customer's name is shown in a text box.
		Assert.NotNull(Find<TextBox>(oCart, "Ana"));
	}

	[Fact]
	public void SummaryShowsLinesAndTotalInTheMoneyPattern()
	{
		// The culture is saved here and restored in finally, so es-ES does not carry over to later
		// code on this thread.
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
		try
		{
			iDeskSummaryLocalization loc = new iDeskSummaryLocalization();
			loc.LocaleTotal = "Total"; loc.LocaleMoneyPattern = "#,##0.00 €"; loc.LocalePickPointCost = "Recogida";
			iDeskSummaryControler summary = new iDeskSummaryControler(Path.Combine(sData, "Img"), loc,
				(iDeskSummaryAppearance)ConfigManager.Load(Path.Combine(sData, "Config/Summary/SummaryConfig.xml"), typeof(iDeskSummaryAppearance)));
			Order order = OrderOf(new double[] { 1200, 5 });
			order.PickOrSend = "PICK";
			order.PickPoint = new PickPoint();
			order.PickPoint.PickPointCost = 1;
			order.OrderPriceAmount = 1206;
			summary.Order = order;
			Show(summary);
			ListView lines = Find<ListView>(summary, null);
			Assert.Equal(3, lines.Items.Count);
			Assert.Equal("Producto 0", lines.Items[0].Text);
			Assert.Equal("1.200,00 €", lines.Items[0].SubItems[3].Text);
			Assert.Equal("2,50 €", lines.Items[1].SubItems[2].Text);
			Assert.Equal("Recogida", lines.Items[2].Text);
			Assert.NotNull(Find<Label>(summary, "Total 1.206,00 €"));
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}
}
