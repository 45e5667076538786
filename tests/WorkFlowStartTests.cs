using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.iDeskSelectModule;
using fenvavik.OrderModel;
using fenvavik.utils.Database;
using fenvavik.utils.MultiLanguage;
using Xunit;

/// <summary>
/// The program's start and WorkFlow3's first jobs, each scenario in a child process
/// (WorkFlowHarness): the start as the README's command runs it, ending at the activation dialog,
/// and, behind the activation check, the main window on module choice, a language change, the
/// order queue and help, and the close of the main window.
/// </summary>
public class WorkFlowStartTests
{
	[Fact]
	public void ProgramStartEndsAtTheActivationDialog() { WorkFlowHarness.Run("WorkFlowStartTests.Activation"); }

	[Fact]
	public void StartShowsTheMainWindowOnModuleChoice() { WorkFlowHarness.Run("WorkFlowStartTests.MainWindow"); }

	[Fact]
	public void LanguageChangeTranslatesTheScreens() { WorkFlowHarness.Run("WorkFlowStartTests.Language"); }

	[Fact]
	public void ModuleChoiceOpensTheOrderQueueAndTheHelp() { WorkFlowHarness.Run("WorkFlowStartTests.OrdersAndHelp"); }

	[Fact]
	public void ClosingTheMainWindowAsksAndEndsTheProgram() { WorkFlowHarness.Run("WorkFlowStartTests.Close"); }

	private static string DataFolder
	{
		get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"); }
	}

	/// <summary>
	/// MainClass2.Main: requisites, single instance, then the activation dialog. An empty key and
	/// any key are refused; closing the dialog asks, and the program ends with no key stored.
	/// </summary>
	public static void Activation()
	{
		DiccionarioPlus t = new DiccionarioPlus("ImageDesk").LoadSection(Path.Combine(DataFolder, "Config/Localization/Localization.xml"));
		WorkFlowHarness h = new WorkFlowHarness();
		h.Answer(t.Literal("accept"), "=KEY-0001", t.Literal("accept"), "", t.Literal("accept"));
		typeof(MainClass2).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });

		Assert.Equal(5, h.Shown.Count);
		Assert.StartsWith(t.Literal("ActivationKeyCaption") + "|", (string)h.Shown[0]);
		Assert.Contains("|" + t.Literal("MSGNoActivationKeyBlank") + "|", (string)h.Shown[1]);
		Assert.Contains("|" + t.Literal("MSGNoActivationKey") + "|", (string)h.Shown[3]);
		Assert.Contains(t.Literal("MSGCloseForm"), (string)h.Shown[4]);
		Config oConfig = iDeskConfigManager.load(Path.Combine(DataFolder, "Config/config.xml"), "YOUR_PASSWORD", true);
		Assert.True(oConfig.UseActivationKey);
		Assert.Equal("", oConfig.ActivationKey);
	}

	/// <summary>
	/// Offline, every screen is loaded from its file and the database, and the main window shows
	/// module choice only, with its title and the dealer of the database.
	/// </summary>
	public static void MainWindow()
	{
		WorkFlowHarness h = new WorkFlowHarness();
		h.Start();
		Form oForm = (Form)h.Get("myForm");
		Control oModule = (Control)h.Get("oSelectModuleControl");
		Assert.True(oForm.Visible);
		Assert.Equal(h.Translator.Literal("myFormTitle") + typeof(WorkFlow3).Assembly.GetName().Version, oForm.Text);
		Assert.Equal(12, oForm.Controls.Count);
		foreach (Control oView in oForm.Controls)
			Assert.Equal(oView == oModule, oView.Visible);
		Assert.True(oModule.Enabled);
		Assert.True(oModule.Controls.Find("btnCopias", true)[0].Enabled);
		Dealer oDealer = (Dealer)h.Get("myDealer");
		Assert.Equal("Tienda de fotos", oDealer.DealerName);
		Assert.Equal(PaymentMethod.enumPaymentMethod.LocalPayOrCash, oDealer.PaymentMethodList[0].PaymentType);
		Assert.False(((fenvavik.Splash.SplashControler)h.Get("oSplashControl")).Visible);
	}

	/// <summary>
	/// The language chosen on module choice re-translates the screens (shown and hidden ones).
	/// </summary>
	public static void Language()
	{
		WorkFlowHarness h = new WorkFlowHarness();
		h.Start();
		Control oModule = (Control)h.Get("oSelectModuleControl");
		Control oCopies = oModule.Controls.Find("btnCopias", true)[0];
		Assert.Equal(h.Translator.Literal("AskForCopies"), oCopies.Text);
		string sSpanish = oCopies.Text;

		WorkFlowHarness.Raise(oModule, "LangChanged", "en-GB");
		Assert.Equal("en-GB", h.Translator.SelectedLangCode);
		Assert.Equal(h.Translator.Literal("AskForCopies"), oCopies.Text);
		Assert.NotEqual(sSpanish, oCopies.Text);
		fenvavik.iDeskCart.iDeskCartControler oCart = (fenvavik.iDeskCart.iDeskCartControler)h.Get("oCartControl");
		Assert.Equal(h.Translator.Literal("next"), oCart.Locales.LocaleButtonRight1);
		Assert.Equal(h.Translator.Literal("SendOrderTitle"), ((Form)h.Get("ftpSend")).Text);
	}

	/// <summary>
	/// Module choice opens the order queue window (closed here by its close box) and asks the help
	/// viewer for the help of the current language, or the English one.
	/// </summary>
	public static void OrdersAndHelp()
	{
		WorkFlowHarness h = new WorkFlowHarness();
		h.Start();
		Control oModule = (Control)h.Get("oSelectModuleControl");
		h.Answer("");
		WorkFlowHarness.Raise(oModule, "ViewOrdersClick", oModule, EventArgs.Empty);
		Assert.Equal(1, h.Shown.Count);
		Assert.StartsWith(h.Translator.Literal("SendOrderTitle") + "|", (string)h.Shown[0]);
		Assert.False(((Form)h.Get("ftpSend")).Visible);

		string sViewer = Path.Combine(Path.GetTempPath(), "idesk-help-viewer");
		string sAsked = sViewer + ".txt";
		File.WriteAllText(sViewer, "#!/bin/sh\necho \"$1\" > " + sAsked + "\n");
		File.Delete(sAsked);
		System.Diagnostics.Process.Start("chmod", "+x " + sViewer).WaitForExit();
		Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", sViewer);
		WorkFlowHarness.Raise(oModule, "HelpClick", HelpSection.SelectModule);
		for (int i = 0; i < 50 && !File.Exists(sAsked); i++)
			WorkFlowHarness.Pump(100);
		Assert.EndsWith("Help/en/CPHelp.chm", File.ReadAllText(sAsked).Trim());
	}

	/// <summary>
	/// Closing the main window asks: cancel keeps it open, accept ends the program's message loop
	/// (closeApplication) with the database closed.
	/// </summary>
	public static void Close()
	{
		WorkFlowHarness h = new WorkFlowHarness();
		h.Start();
		Form oForm = (Form)h.Get("myForm");
		h.Answer(h.Translator.Literal("cancel"), h.Translator.Literal("accept"));
		oForm.Close();
		Assert.True(oForm.Visible);
		Assert.Contains(h.Translator.Literal("MSGCloseForm"), (string)h.Shown[0]);

		oForm.BeginInvoke(new MethodInvoker(oForm.Close));
		Application.Run();
		Assert.Equal(2, h.Shown.Count);
		Assert.False(oForm.Visible);
		Assert.False(((AccessDatabase)h.Get("bd")).isConnect());
	}
}
