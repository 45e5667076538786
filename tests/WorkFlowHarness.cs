using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.Splash;
using fenvavik.utils.MultiLanguage;
using Xunit;

/// <summary>
/// Runs WorkFlow3 behind the activation check and drives its screens. The program finds its Data
/// folder beside Application.ExecutablePath, so a scenario (a public static method of a test class)
/// runs in a child process started from the tests' output folder: Run("Class.Method") starts
/// "mono tests.exe Class.Method" and fails with the child's output when the scenario fails. In the
/// child, Start() runs init()'s steps in order, but validateActivationKey and loadActivationKey,
/// then start(); Call, Get and Set reach WorkFlow3's private members by name, Raise raises an event
/// of a controller, Pump runs the message loop, Answer clicks the buttons of the modal windows
/// that open (and keeps their texts in Shown), and Stop ends the program as closing it does.
/// </summary>
public class WorkFlowHarness
{
	private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public WorkFlow3 Flow = new WorkFlow3();
	public ArrayList Shown = new ArrayList();

	private string[] m_aAnswers = new string[0];
	private int m_iAnswer;
	private Form m_oModal;
	private System.Windows.Forms.Timer m_oTimer;

	/// <summary>
	/// Runs the scenario "Class.Method" in a child process and fails with its output if it fails.
	/// </summary>
	public static void Run(string scenario)
	{
		ProcessStartInfo oInfo = new ProcessStartInfo("mono", String.Format("--debug \"{0}\" {1}",
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tests.exe"), scenario));
		oInfo.UseShellExecute = false;
		oInfo.RedirectStandardOutput = true;
		using (Process oChild = Process.Start(oInfo))
		{
			bool bEnded = oChild.WaitForExit(120000);
			if (!bEnded)
				oChild.Kill();
			string sOutput = oChild.StandardOutput.ReadToEnd();
			Assert.True(bEnded && oChild.ExitCode == 0, String.Format("{0} (ended: {1})\n{2}", scenario, bEnded, sOutput));
		}
	}

	/// <summary>
	/// The child process: runs the scenario named by the first argument; 0 when it passes.
	/// </summary>
	[STAThread]
	public static int Main(string[] args)
	{
		int iDot = args[0].LastIndexOf('.');
		MethodInfo oScenario = typeof(WorkFlowHarness).Assembly.GetType(args[0].Substring(0, iDot)).GetMethod(args[0].Substring(iDot + 1));
		try
		{
			oScenario.Invoke(null, null);
			return 0;
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine(e.InnerException);
			return 1;
		}
	}

	/// <summary>
	/// init()'s steps in order but the activation key check and dialog, then start().
	/// </summary>
	public void Start()
	{
		Call("loadLanguages");
		Call("loadConfigurationFile");
		Call("loadBDConnection");
		Config oConfig = (Config)Get("oConfig");
		if (oConfig.UseActivationKey)
		{
			Call("loadLaboratoryData", true);
			Call("loadDealerData", true);
			if (oConfig.RetailKey != null)
				Call("loadRetailData", true);
			Call("loadMessages");
			new fenvavik.OrderWebServices.OrderWebServices(oConfig.OrderServicesUrl);
		}
		else
			Call("loadMessages");
		Call("loadSplash");
		((SplashControler)Get("oSplashControl")).ShowSplash();
		if (oConfig.UseWebService && !(bool)Call("checkVersion"))
			throw new Exception("checkVersion stopped the start");
		Call("checkDirectories");
		Call("checkFiles");
		Call("loadBD");
		Call("loadViews");
		if (Get("myLaboratory") != null)
			Call("loadMyDealer");
		Call("loadMyRetail");
		Call("loadFtpConfig");
		Call("SelectModuleControl_LangChanged", Translator.SelectedLangCode);
		Flow.start();
		Pump(300);
	}

	public DiccionarioPlus Translator
	{
		get { return (DiccionarioPlus)Get("MyTranslator"); }
	}

	/// <summary>
	/// Calls a method of WorkFlow3 by name (the overload with as many arguments).
	/// </summary>
	public object Call(string method, params object[] args)
	{
		foreach (MethodInfo oMethod in typeof(WorkFlow3).GetMethods(ALL))
			if (oMethod.Name == method && oMethod.GetParameters().Length == args.Length)
				return oMethod.Invoke(Flow, args);
		throw new MissingMethodException("WorkFlow3", method);
	}

	/// <summary>
	/// A field of WorkFlow3 by name.
	/// </summary>
	public object Get(string field)
	{
		return typeof(WorkFlow3).GetField(field, ALL).GetValue(Flow);
	}

	/// <summary>
	/// Sets a field of WorkFlow3 by name.
	/// </summary>
	public void Set(string field, object value)
	{
		typeof(WorkFlow3).GetField(field, ALL).SetValue(Flow, value);
	}

	/// <summary>
	/// Raises the event of an object (a screen controller) with the given arguments, as the
	/// object itself does.
	/// </summary>
	public static object Raise(object source, string eventName, params object[] args)
	{
		for (Type t = source.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo oField = t.GetField(eventName, ALL);
			if (oField != null)
				return ((Delegate)oField.GetValue(source)).DynamicInvoke(args);
		}
		throw new MissingMemberException(source.GetType().Name, eventName);
	}

	/// <summary>
	/// Runs the message loop for the given milliseconds.
	/// </summary>
	public static void Pump(int milliseconds)
	{
		DateTime dEnd = DateTime.Now.AddMilliseconds(milliseconds);
		while (DateTime.Now < dEnd)
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}
	}

	/// <summary>
	/// Answers the modal windows that open from now on, one step each: a button's text clicks it,
	/// "=text" types the text into the first enabled text box, "" closes the window. A window with
	/// no such button is closed. The window's texts are added to Shown before each step.
	/// </summary>
	public void Answer(params string[] steps)
	{
		m_aAnswers = steps;
		m_iAnswer = 0;
		if (m_oTimer == null)
		{
			m_oTimer = new System.Windows.Forms.Timer();
			m_oTimer.Interval = 300;
			m_oTimer.Tick += new EventHandler(m_oTimer_Tick);
			m_oTimer.Start();
		}
	}

	private void m_oTimer_Tick(object sender, EventArgs e)
	{
		Form oModal = null;
		foreach (Form oForm in Application.OpenForms)
			if (oForm.Modal && oForm.Visible)
				oModal = oForm;
		if (oModal == null || m_oModal == oModal || m_iAnswer >= m_aAnswers.Length)
			return;
		m_oModal = oModal;
		Shown.Add(oModal.Text + "|" + Texts(oModal));
		// Acted on after the tick, so that a window the step opens is answered too.
		oModal.BeginInvoke(new MethodInvoker(Act));
	}

	private void Act()
	{
		Form oModal = m_oModal;
		string sStep = m_aAnswers[m_iAnswer++];
		m_oModal = null;
		if (sStep.StartsWith("="))
		{
			((TextBox)Find(oModal, typeof(TextBox), null)).Text = sStep.Substring(1);
			return;
		}
		Control oButton = sStep == "" ? null : Find(oModal, null, sStep);
		if (oButton is IButtonControl)
			((IButtonControl)oButton).PerformClick();
		else if (oButton != null)
			oButton.GetType().GetMethod("OnClick", ALL).Invoke(oButton, new object[] { EventArgs.Empty });
		else
			oModal.Close();
	}

	private static string Texts(Control parent)
	{
		string sTexts = "";
		foreach (Control oControl in parent.Controls)
			sTexts += oControl.Text + "|" + Texts(oControl);
		return sTexts;
	}

	private static Control Find(Control parent, Type type, string text)
	{
		foreach (Control oControl in parent.Controls)
		{
			if (oControl.Enabled && (type == null || type.IsInstanceOfType(oControl)) && (text == null || oControl.Text == text))
				return oControl;
			Control oFound = Find(oControl, type, text);
			if (oFound != null)
				return oFound;
		}
		return null;
	}

	/// <summary>
	/// Ends the program as a confirmed close of its main window does (closeApplication).
	/// </summary>
	public void Stop()
	{
		Call("closeApplication");
		Pump(200);
	}
}
