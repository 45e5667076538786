/*
 * Builds the promo and payment navigator, module choice, product choice, picture folder and terms
 * of use screens directly, hosts each one docked in a shown form, and drives it through its named
 * buttons, selections and properties. Event handlers record what fired in alEvents, either the
 * sender or a fixed label, and each test compares the whole list, so a missing, extra or reordered
 * event fails it. The navigator tests wait in PumpUntilUrl until documentComplete stores the
 * finished URL in sUrl. xUnit makes a new instance for each test, so the form and the event list
 * start empty, and Dispose closes the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using fenvavik.EmbeddedNavigator;
using fenvavik.iDeskSelectModule;
using fenvavik.iDeskSelectProduct;
using fenvavik.iDeskTermsOfUse;
using fenvavik.PRBDManager.Albums;
using fenvavik.PRBDManager.Compositions;
using fenvavik.PRBDManager.FolderStructs;
using fenvavik.PRBDManager.Gifts;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.SelectFolder;
using fenvavik.utils;
using fenvavik.utils.Database;
using fenvavik.utils.Image;
using fenvavik.utils.MultiLanguage;
using Xunit;

/// <summary>
/// With DisableParallelization, xUnit runs this collection's tests while no other collection is
/// running.
/// </summary>
[CollectionDefinition("ScreensFirst", DisableParallelization = true)]
public class ScreensFirstCollection
{
}

/// <summary>
/// The promo and payment pages, module choice, product choice, picture folders and terms of use,
/// built and driven as WorkFlow3 builds and drives them, on a shown form.
/// </summary>
[Collection("ScreensFirst")]
public class ScreensFirstTests : IDisposable
{
	private static string sDataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;
	private static string sImages = Path.Combine(sDataFolder, "Img");
	private Form oForm = new Form();
	/// <summary>
	/// Holds senders or labels in the order the events arrived; it is compared as an array with its
	/// exact contents.
	/// </summary>
	private ArrayList alEvents = new ArrayList();
	/// <summary>
	/// Set by documentComplete; null means no page has finished yet, which is why the tests reset
	/// it before each new load.
	/// </summary>
	private string sUrl;

	public void Dispose()
	{
		oForm.Dispose();
	}

	private static object Appearance(string file, Type t)
	{
		return ConfigManager.Load(Path.Combine(sDataFolder, "Config/" + file), t);
	}

	private void Host(Control c)
	{
		// The form must be shown and pumped once: Button.PerformClick only raises Click when the
		// button can be selected, which needs it visible, and the handles and layout only exist
		// once the form is shown.
		oForm.Size = new Size(1024, 768);
		c.Dock = DockStyle.Fill;
		oForm.Controls.Add(c);
		oForm.Show();
		Application.DoEvents();
	}

	private void PumpUntilUrl()
	{
		// Document completion arrives through this thread's message loop, so the loop pumps it for
		// up to 20 seconds; on time-out it returns without error and the following asserts report
		// the failure.
		DateTime dEnd = DateTime.Now.AddSeconds(20);
		while (sUrl == null && DateTime.Now < dEnd)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Searches all nested children and takes the first match; a missing name throws rather than
	/// failing an assert.
	/// </summary>
	private static void Click(Control c, string name)
	{
		((Button)c.Controls.Find(name, true)[0]).PerformClick();
	}

	private void Completed(string url) { sUrl = url; }
	private void Event(object sender, EventArgs e) { alEvents.Add(sender); }
	/// <summary>
	/// Fixed labels let an assertion tell which event came, whatever sender the control passes.
	/// </summary>
	private void Copias(object sender, EventArgs e) { alEvents.Add("Copias"); }
	private void Others(object sender, EventArgs e) { alEvents.Add("Others"); }
	private void OpenAlbum(object sender, EventArgs e) { alEvents.Add("OpenAlbum"); }
	private void ViewOrders(object sender, EventArgs e) { alEvents.Add("ViewOrders"); }
	private void GoBack(object sender, EventArgs e) { alEvents.Add("GoBack"); }
	private void Help(HelpSection hs) { alEvents.Add("Help"); }
	private void Lang(string code) { alEvents.Add(code); }
	private void Accept(object sender, EventArgs e) { alEvents.Add("Accept"); }
	private void Cancel(object sender, EventArgs e) { alEvents.Add("Cancel"); }

	private EmbeddedNavigatorControler Navigator(string config, int timeout)
	{
		EmbeddedNavigatorLocalization oLoc = new EmbeddedNavigatorLocalization();
		oLoc.Button1Text = "next";
		EmbeddedNavigatorControler c = new EmbeddedNavigatorControler(sImages, (EmbeddedNavigatorAppearance)Appearance(config, typeof(EmbeddedNavigatorAppearance)), oLoc, timeout);
		c.documentComplete += new EmbeddedNavigatorControler.DocumentCompleteHandler(Completed);
		c.button1Clicked += new EventHandler(Event);
		c.CancelarTPV += new EventHandler(Cancel);
		Host(c);
		return c;
	}

	private static string PageText(Control c)
	{
		// Relies on the browser being the controller's first child control.
		return ((Browser.WebBrowser)c.Controls[0]).DocumentText;
	}

	[Fact]
	public void PromoLoadsLocalPageTimesOutOnSilentServerAndRaisesButton1()
	{
		EmbeddedNavigatorControler c = Navigator("Promo/PromoConfig.xml", 1000);
		c.GetParameters = "";
		c.PostParameters = "";
		c.CancelButtonVisible = false;
		c.Url = sDataFolder + "welcome.htm";
		c.load();
		PumpUntilUrl();
		// A local file finishes normally and reports its own Url, with no time-out flagged.
		Assert.Equal(c.Url, sUrl);
		Assert.False(c.BrowserTimeOut);
		Assert.Contains("Bienvenido", PageText(c));

		// A server that takes the connection and never answers.
		TcpListener oSilent = new TcpListener(IPAddress.Loopback, 0);
		oSilent.Start();
		try
		{
			sUrl = null;
			c.Url = String.Format("http://127.0.0.1:{0}/promo", ((IPEndPoint)oSilent.LocalEndpoint).Port);
			c.load();
			PumpUntilUrl();
			Assert.True(c.BrowserTimeOut);
			Assert.Equal(c.Url, sUrl);
		}
		finally
		{
			oSilent.Stop();
		}
		// As Promo_documentComplete does after a time-out.
		sUrl = null;
		// Loaded as a file URL with forward slashes, and it must clear BrowserTimeOut again.
		c.Url = "file:///" + Path.Combine(sDataFolder, "NoPromo.htm");
		c.load();
		PumpUntilUrl();
		Assert.False(c.BrowserTimeOut);
		Assert.Contains("promoción no está disponible", PageText(c));

		Click(c, "button1");
		// Only button1Clicked fired, with the controller itself as sender; CancelarTPV did not.
		Assert.Equal(new object[] { c }, alEvents.ToArray());
	}

	[Fact]
	public void PaymentPagePostedEndsOnKoUrlAndCancels()
	{
		EmbeddedNavigatorControler c = Navigator("VirtualTPV/VirtualTPVConfig.xml", 10000);
		// The listener only finds a free port and is stopped at once, so connections to sBase are
		// refused.
		TcpListener oClosed = new TcpListener(IPAddress.Loopback, 0);
		oClosed.Start();
		string sBase = String.Format("http://127.0.0.1:{0}/tpv", ((IPEndPoint)oClosed.LocalEndpoint).Port);
		oClosed.Stop();
		// As WorkFlow3 posts it when the customer pays by card.
		c.Url = sBase;
		c.GetParameters = "";
		// The assertion expects a refused post to end on the Ds_Merchant_UrlKO address given here,
		// not by timing out.
		c.PostParameters = "idLab=1&Ds_Merchant_Amount=1250&Ds_Merchant_Order=1000042&Ds_Merchant_UrlOK=" + sBase + "/ok&Ds_Merchant_UrlKO=" + sBase + "/ko";
		c.show();
		c.load();
		PumpUntilUrl();
		Assert.Equal(sBase + "/ko", sUrl);
		Assert.False(c.BrowserTimeOut);

		// In this test button2 raises CancelarTPV, recorded as "Cancel", and button1Clicked is not
		// raised.
		Click(c, "button2");
		Assert.Equal(new object[] { "Cancel" }, alEvents.ToArray());
	}

	[Fact]
	public void ModuleChoiceRaisesEachEventAndChosenLanguage()
	{
		iDeskSelectModuleLocalization oLoc = new iDeskSelectModuleLocalization();
		oLoc.LocaleButtonCopias = "Copias";
		iDeskSelectModuleController c = new iDeskSelectModuleController(sImages, (iDeskSelectModuleAppearence)Appearance("SelectModule/iDeskSelectModule.xml", typeof(iDeskSelectModuleAppearence)), oLoc);
		c.CopiasButtonClick += new EventHandler(Copias);
		c.OthersButtonClick += new EventHandler(Others);
		c.LangChanged += new OnLangChange(Lang);
		c.OpenAlbumClick += new EventHandler(OpenAlbum);
		c.ViewOrdersClick += new EventHandler(ViewOrders);
		c.ViewGoBackClick += new EventHandler(GoBack);
		c.HelpClick += new OnHelp(Help);
		LanguageDescription oEs = new LanguageDescription();
		oEs.langCode = "es-ES";
		oEs.name = "Español";
		LanguageDescription oEn = new LanguageDescription();
		oEn.langCode = "en-GB";
		oEn.name = "English";
		c.LanguageDescriptions = new LanguageDescription[] { oEs, oEn };
		c.CurrentLang = "es-ES";
		// Without this btnGoBack would be hidden, PerformClick would do nothing and "GoBack" would
		// be missing from the list.
		c.VisibleGoBack = true;
		Host(c);
		Assert.Equal("Copias", c.Controls.Find("btnCopias", true)[0].Text);

		// Order matters: the expected array lists the events in this click order, followed by the
		// language.
		foreach (string sButton in new string[] { "btnCopias", "btnOthers", "btnLoadAlbum", "btnLoadOrders", "btnGoBack", "btnHelp" })
			Click(c, sButton);
		((ComboBox)c.Controls.Find("cmbLanguages", true)[0]).SelectedIndex = 1;
		Assert.Equal(new object[] { "Copias", "Others", "OpenAlbum", "ViewOrders", "GoBack", "Help", "en-GB" }, alEvents.ToArray());
	}

	[Fact]
	public void ProductChoiceListsDatabaseProductsAndGivesChosenOne()
	{
		// Works on a temporary copy, so the shared iDesk.db in Data is not changed and is not
		// locked after the test.
		string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
		File.Copy(Path.Combine(sDataFolder, "iDesk.db"), sFile);
		AccessDatabase bd = new AccessDatabase(String.Format("Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password={1}", sFile, "YOUR_PASSWORD"));
		try
		{
			// As WorkFlow3 reads the catalogue and fills the screen.
			Album[] aAlbums = new AlbumControl(bd).findAllAlbumsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
			Gift[] aGifts = new GiftControl(bd).findAllGiftsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
			Composition[] aComps = new CompositionControl(bd).findAllCompositionsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
			iDeskSelectProductControler c = new iDeskSelectProductControler(sImages, new iDeskSelectProductLocalization(), (iDeskSelectProductAppearance)Appearance("SelectProduct/SelectProductConfig.xml", typeof(iDeskSelectProductAppearance)));
			c.AfterSelectNode += new EventHandler(Event);
			// The folder structure for PRINTFROMPC builds the tree's roots; albums go under it,
			// then compositions and gifts.
			c.setAlbumList(new FolderStructControl(bd).getFolderStruct(enumWorkTypes.PRINTFROMPC), aAlbums);
			c.setGiftList(aGifts);
			c.setCompositionList(aComps);
			c.ExpandAll();
			Host(c);

			TreeView oTree = (TreeView)c.Controls.Find("tree", true)[0];
			// Roots in order: albums, compositions, gifts; indexing the first child assumes each
			// list has at least one product.
			Assert.Equal(aAlbums[0].ProductName, oTree.Nodes[0].Nodes[0].Text);
			Assert.Equal(aComps[0].ProductName, oTree.Nodes[1].Nodes[0].Text);
			Assert.Equal(aGifts[0].ProductName, oTree.Nodes[2].Nodes[0].Text);
			Assert.Null(c.Gift);

			// Cleared so only the selection below is counted, whatever setup raised before.
			alEvents.Clear();
			oTree.SelectedNode = oTree.Nodes[2].Nodes[0];
			// Choosing a gift gives that same object and leaves Album and Composition null, with
			// one AfterSelectNode from c.
			Assert.Same(aGifts[0], c.Gift);
			Assert.Null(c.Album);
			Assert.Null(c.Composition);
			Assert.Equal(new object[] { c }, alEvents.ToArray());
		}
		finally
		{
			bd.Disconnect();
			File.Delete(sFile);
		}
	}

	[Fact]
	public void FolderShowsAllowedPicturesGivesChosenWithBitmapsAndClears()
	{
		string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sFolder);
		try
		{
			foreach (string sName in new string[] { "a.jpg", "b.PNG", "c.bmp" })
			{
				using (Bitmap b = new Bitmap(400, 300))
					b.Save(Path.Combine(sFolder, sName), sName.EndsWith("jpg") ? ImageFormat.Jpeg : sName.EndsWith("bmp") ? ImageFormat.Bmp : ImageFormat.Png);
			}
			// A file with an extension outside aExtensions is left out of the list; "b.PNG" is
			// listed, so the match ignores case.
			File.WriteAllText(Path.Combine(sFolder, "notes.txt"), "not a picture");
			string[] aExtensions = { "bmp", "jpg", "jpeg", "tif", "tiff", "png", "gif" };
			SelectFolderController c = new SelectFolderController(sImages, new ImageProcessing(Path.Combine(sDataFolder, "Codecs")), new SelectFolderLocalization(), (SelectFolderAppearance)Appearance("SelectFolder/SelectFolder.xml", typeof(SelectFolderAppearance)), SelectPicturesSelectionMode.ALL, aExtensions);
			c.InitialPath = sFolder;
			Host(c);

			SelectPicturesViewControl oPictures = (SelectPicturesViewControl)c.Controls.Find("pictures", true)[0];
			// The list keeps the files in name order.
			Assert.Equal(new string[] { "a.jpg", "b.PNG", "c.bmp" }, Array.ConvertAll(oPictures.Paths, new Converter<string, string>(Path.GetFileName)));
			oPictures.SetSelected(0, true);
			oPictures.SetSelected(2, true);
			string[] aPaths = null;
			Bitmap[] aThumbs = null;
			// Both arrays are filled through ref; a 400x300 picture gives a 128x96 thumbnail, the
			// same 4:3 ratio.
			c.GetSelectedPathsAndBitmaps(ref aPaths, ref aThumbs);
			Assert.Equal(new string[] { Path.Combine(sFolder, "a.jpg"), Path.Combine(sFolder, "c.bmp") }, aPaths);
			Assert.Equal(2, aThumbs.Length);
			Assert.Equal(new Size(128, 96), aThumbs[1].Size);
			// LastSelectedPath is the folder the pictures were chosen from.
			Assert.Equal(sFolder, c.LastSelectedPath);

			// Called as an event handler with null arguments; after it both arrays come back
			// empty, not null.
			c.ClearAll(null, null);
			c.GetSelectedPathsAndBitmaps(ref aPaths, ref aThumbs);
			Assert.Empty(aPaths);
			Assert.Empty(aThumbs);
		}
		finally
		{
			Directory.Delete(sFolder, true);
		}
	}

	[Fact]
	public void TermsOfUseShowTextAndRaiseAcceptAndCancel()
	{
		iDeskTermsOfUseController c = new iDeskTermsOfUseController(sImages, (iDeskTermsOfUseAppearance)Appearance("TermsOfUse/TermsOfUseConfig.xml", typeof(iDeskTermsOfUseAppearance)), new iDeskTermsOfUseLocalization());
		c.ButtonRight1 += new EventHandler(Accept);
		c.ButtonRight2 += new EventHandler(Cancel);
		c.TermsOfUse = "Terms of Use:" + Environment.NewLine + "1. Pictures are yours.";
		Host(c);
		// The text is shown as given, line break included.
		Assert.Equal("Terms of Use:" + Environment.NewLine + "1. Pictures are yours.", c.Controls.Find("terms", true)[0].Text);
		Click(c, "btnRight1");
		Click(c, "btnRight2");
		// btnRight1 raises ButtonRight1 and btnRight2 raises ButtonRight2, each once and in click
		// order.
		Assert.Equal(new object[] { "Accept", "Cancel" }, alEvents.ToArray());
	}
}
