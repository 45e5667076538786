/*
 * Tests the program's translations, encrypted configuration, skinned message boxes and start-up
 * checks against its own data files in the Data folder beside the test binary. A translation test
 * also reads the program's source files and checks that each key passed to Literal has a text in
 * both languages. The message-box test runs a Windows Forms timer that clicks a button while the
 * modal box is open. The instance test depends on the first RunningInstance keeping its lock until
 * the test ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using fenvavik.iDesk;
using fenvavik.utils;
using fenvavik.utils.CheckRequeriments.Objects;
using fenvavik.utils.MultiLanguage;
using Xunit;

/// <summary>
/// Translations, configuration, message boxes and start-up checks of 001.
/// </summary>
public class BaseServicesTests
{
	static string Data(string path)
	{
		// Built as the program builds its paths; MONO_IOMAP maps the backslashes.
		return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Data\"), path);
	}

	[Fact]
	public void TranslatesWithArgumentsInBothLanguages()
	{
		// As WorkFlow3.loadLanguages and loadConfigurationFile do.
		DiccionarioPlus oTranslator = new DiccionarioPlus("ImageDesk").LoadSection(Data(@"Config\Localization\Localization.xml"));
		// Straight after LoadSection, before any SetLang call, the selected language must be
		// es-ES.
		Assert.Equal("es-ES", oTranslator.SelectedLangCode);
		Assert.Equal("No existe el archivo a.xml", oTranslator.Literal("MSGNoExistNeedFile", "a.xml"));
		Assert.Equal("Error en el servicio de pedidos: f (m)", oTranslator.Literal("MSGErrorOrderServiceFunction", new object[] { "f", "m" }));
		// A format with no arguments comes back as it is stored, braces included, so callers can
		// apply String.Format to it themselves.
		Assert.Equal("{0:0.00} €", oTranslator.Literal("LocalePriceFormat"));

		Assert.Contains("en-GB", Array.ConvertAll(oTranslator.AvailableLanguages, delegate(LanguageDescription l) { return l.langCode; }));
		oTranslator.SetLang("en-GB");
		Assert.Equal("en-GB", oTranslator.SelectedLangCode);
		Assert.Equal("You ordered 3 prints; up to 10 prints the price is the same. Do you want to add more?", oTranslator.Literal("MSGTramosInfo", 3, 10));
		// An unknown key comes back as the key itself; the older controller below answers "not
		// defined" instead.
		Assert.Equal("NoSuchKey", oTranslator.Literal("NoSuchKey"));

		// The older dictionary, through LocalizationControler.
		LocalizationControler oControler = new LocalizationControler(Data(@"Config\Localization\Localization.xml"), "en-GB");
		Assert.Equal("OK", oControler.getLiteral("accept"));
		Assert.Equal("not defined", oControler.getLiteral("NoSuchKey"));
	}

	[Fact]
	public void EveryKeyTheProgramAsksForIsTranslated()
	{
		XmlDocument oDoc = new XmlDocument();
		oDoc.Load(Data(@"Config\Localization\Localization.xml"));
		// The program's sources are expected four folders above the test output and are read at
		// run time.
		string sSrc = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_fenvavikiDesk/src");
		foreach (string sFile in Directory.GetFiles(sSrc, "*.cs", SearchOption.AllDirectories))
			foreach (Match oMatch in Regex.Matches(File.ReadAllText(sFile), "Literal\\(\"(\\w+)\""))
			{
				// Only keys written as a string literal right after Literal( are found, so keys
				// built at run time go unchecked. The key is the failure message.
				XmlElement oText = (XmlElement)oDoc.SelectSingleNode(String.Format("//Section[@name='ImageDesk']/Text[@key='{0}']", oMatch.Groups[1].Value));
				Assert.True(oText != null && oText.GetAttribute("es-ES") != "" && oText.GetAttribute("en-GB") != "", oMatch.Groups[1].Value);
			}
	}

	[Fact]
	public void ConfigRoundTripsEncrypted()
	{
		// The test works on a temporary copy, so saving never changes the data file.
		string sFile = Path.GetTempFileName();
		File.Copy(Data(@"Config\config.xml"), sFile, true);
		Config oConfig = iDeskConfigManager.load(sFile, "YOUR_PASSWORD", true);
		Assert.True(oConfig.UseActivationKey);
		Assert.False(oConfig.UseWebService);
		Assert.Equal("iDesk.db", oConfig.DataBaseFile);
		Assert.Null(oConfig.RetailKey);
		Assert.Contains("//127.0.0.1", oConfig.OrderServicesUrl);

		oConfig.InitialPath = "/tmp/pictures";
		oConfig.SendMethod = enumSendMethods.FTP;
		iDeskConfigManager.save(oConfig, sFile, "YOUR_PASSWORD", true);
		// The new path must not appear as plain text in the saved file, which shows it was written
		// encrypted.
		Assert.DoesNotContain("pictures", File.ReadAllText(sFile));
		oConfig = iDeskConfigManager.load(sFile, "YOUR_PASSWORD", true);
		Assert.Equal("/tmp/pictures", oConfig.InitialPath);
		Assert.Equal(enumSendMethods.ftp, oConfig.SendMethod);
		// Loading with a different password must throw and must not return a config.
		Assert.ThrowsAny<Exception>(delegate { iDeskConfigManager.load(sFile, "LEXAMI", true); });

		ConfigLock oLock = new ConfigLock();
		oLock.ActivationKey = "AK-1";
		// Without a password the file is written readable; with one the key disappears from the
		// text and is read back only with the same password.
		ConfigManager.Save(sFile, oLock);
		Assert.Equal("AK-1", ((ConfigLock)ConfigManager.Load(sFile, typeof(ConfigLock))).ActivationKey);
		ConfigManager.Save(sFile, "LEXAMI", oLock);
		Assert.DoesNotContain("AK-1", File.ReadAllText(sFile));
		Assert.Equal("AK-1", ((ConfigLock)ConfigManager.Load(sFile, "LEXAMI", typeof(ConfigLock))).ActivationKey);
		File.Delete(sFile);
	}

	[Fact]
	public void MessageBoxAnswersOkForFirstButtonAndCancelForSecond()
	{
		// As MainClass2.loadMessageBoxControl builds it.
		iDeskMessageBoxAppearance oAppearance = (iDeskMessageBoxAppearance)ConfigManager.Load(Data(@"Config\MessageBoxes\MessageBoxConfig.xml"), typeof(iDeskMessageBoxAppearance));
		iDeskMessageBoxController oBox = new iDeskMessageBoxController(Data(@"Img\MessageBoxes"), oAppearance);
		Assert.Equal(DialogResult.OK, ShowAndClick(oBox, "Accept", "Accept", "Cancel"));
		Assert.Equal(DialogResult.Cancel, ShowAndClick(oBox, "Cancel", "Accept", "Cancel"));
		// Six button slots with nulls in the unused ones must still show a box with its Accept
		// button.
		Assert.Equal(DialogResult.OK, ShowAndClick(oBox, "Accept", "Accept", null, null, null, null));
		// Only the box clicked last decides this value, since each click overwrites the flag.
		Assert.True(m_bSkinned);
	}

	static bool m_bSkinned;

	/// <summary>
	/// The Windows Forms timer ticks on this thread's message loop while ShowMessage blocks
	/// modally. Every 200 ms it searches the open forms for a direct child button with the given
	/// text, so a button inside a panel is never found.
	/// </summary>
	static DialogResult ShowAndClick(iDeskMessageBoxController oBox, string sClick, params string[] buttons)
	{
		Timer oTimer = new Timer();
		oTimer.Interval = 200;
		oTimer.Tick += delegate
		{
			foreach (Form oForm in Application.OpenForms)
				foreach (Control oControl in oForm.Controls)
					if (oControl is Button && oControl.Text == sClick)
					{
						m_bSkinned = oForm.BackgroundImage != null;
						// Stopping the timer before the click stops a later tick from clicking
						// again.
						oTimer.Stop();
						((Button)oControl).PerformClick();
						return;
					}
		};
		oTimer.Start();
		DialogResult oResult = oBox.ShowMessage(null, "Question?", MessageType.Question, buttons);
		oTimer.Dispose();
		return oResult;
	}

	[Fact]
	public void StartUpChecksPassAndSecondInstanceIsSeen()
	{
		// The requisites of MainClass2.checkRequisites.
		ArrayList oVersions = new ArrayList();
		oVersions.Add(CheckWindowsVersion.Windows.Windows98);
		oVersions.Add(CheckWindowsVersion.Windows.WindowsNT);
		oVersions.Add(CheckWindowsVersion.Windows.WindowsXP);
		Assert.True(new CheckWindowsVersion(oVersions).executeCommand());
		// With an empty list no Windows version passes.
		Assert.False(new CheckWindowsVersion(new ArrayList()).executeCommand());
		Assert.True(new CheckScreenResolution(1024, 768).executeCommand());
		Assert.False(new CheckScreenResolution(100000, 768).executeCommand());

		// MainClass2.killInstances: the first start holds the lock, a second one sees it.
		Assert.True(new RunningInstance().isMutex());
		RunningInstance oSecond = new RunningInstance();
		// While the first instance holds the lock, a second one must see it.
		Assert.False(oSecond.isMutex());
		Assert.True(oSecond.isMutex(true));
	}
}
