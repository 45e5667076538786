using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace fenvavik.EmbeddedNavigator
{
	/// <summary>
	/// A screen showing a web page (the promo page or the virtual payment page) with a button to go
	/// on and a cancel button. The page is loaded by load(); documentComplete tells the URL it landed
	/// on, or the requested URL with BrowserTimeOut set when it did not load in time.
	/// </summary>
	public class EmbeddedNavigatorControler : UserControl
	{
		/// <summary>Handler of documentComplete.</summary>
		public delegate void DocumentCompleteHandler(string url);
		/// <summary>Handler of closing.</summary>
		public delegate void ClosingHandler(CancelEventArgs e);

		/// <summary>A page has loaded, or timed out.</summary>
		public event DocumentCompleteHandler documentComplete;
		/// <summary>The screen is about to be hidden; it stays when the handler cancels.</summary>
		public event ClosingHandler closing;
		/// <summary>The first button was clicked.</summary>
		public event EventHandler button1Clicked;
		/// <summary>The cancel button was clicked.</summary>
		public event EventHandler CancelarTPV;

		private Browser.WebBrowser m_oBrowser;
		private Button m_btnButton1;
		private Button m_btnCancel;
		private Timer m_oTimer;
		private EmbeddedNavigatorLocalization m_oLocalization;
		private string m_sUrl = "";
		private string m_sGetParameters = "";
		private string m_sPostParameters = "";
		private bool m_bTimeOut;

		/// <summary>
		/// A screen whose pages must load within timeout milliseconds.
		/// </summary>
		public EmbeddedNavigatorControler(string imagesFolder, EmbeddedNavigatorAppearance appearance, EmbeddedNavigatorLocalization localization, int timeout)
		{
			m_oBrowser = new Browser.WebBrowser();
			m_oBrowser.Dock = DockStyle.Fill;
			m_oBrowser.DocumentCompleted += new Browser.WebBrowser.DocumentCompletedHandler(Browser_DocumentCompleted);

			FlowLayoutPanel oButtons = new FlowLayoutPanel();
			oButtons.FlowDirection = FlowDirection.RightToLeft;
			oButtons.Dock = DockStyle.Bottom;
			oButtons.Height = 40;
			m_btnButton1 = new Button();
			m_btnButton1.Name = "button1";
			m_btnButton1.AutoSize = true;
			m_btnButton1.Click += new EventHandler(Button1_Click);
			m_btnCancel = new Button();
			m_btnCancel.Name = "button2";
			m_btnCancel.AutoSize = true;
			m_btnCancel.Click += new EventHandler(Cancel_Click);
			oButtons.Controls.Add(m_btnButton1);
			oButtons.Controls.Add(m_btnCancel);

			Controls.Add(m_oBrowser);
			Controls.Add(oButtons);

			m_oTimer = new Timer();
			m_oTimer.Interval = timeout;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
			Localization = localization;
		}

		/// <summary>The screen.</summary>
		public Control Control
		{
			get { return this; }
		}

		/// <summary>Texts of the buttons.</summary>
		public EmbeddedNavigatorLocalization Localization
		{
			get { return m_oLocalization; }
			set
			{
				m_oLocalization = value;
				m_btnButton1.Text = value.Button1Text;
				m_btnCancel.Text = value.Button2Text;
			}
		}

		/// <summary>Address of the page.</summary>
		public string Url
		{
			get { return m_sUrl; }
			set { m_sUrl = value; }
		}

		/// <summary>Query added to the address ("a=1&amp;b=2", or "").</summary>
		public string GetParameters
		{
			set { m_sGetParameters = value; }
		}

		/// <summary>Form posted to the page ("a=1&amp;b=2", or "" to post nothing).</summary>
		public string PostParameters
		{
			set { m_sPostParameters = value; }
		}

		/// <summary>Shows or hides the cancel button.</summary>
		public bool CancelButtonVisible
		{
			set { m_btnCancel.Visible = value; }
		}

		/// <summary>True when the last page did not load within the time-out.</summary>
		public bool BrowserTimeOut
		{
			get { return m_bTimeOut; }
		}

		/// <summary>
		/// Loads Url with the parameters; documentComplete follows.
		/// </summary>
		public void load()
		{
			string sUrl = m_sUrl;
			if (m_sGetParameters != null && m_sGetParameters != "")
				sUrl = String.Format("{0}{1}{2}", sUrl, sUrl.IndexOf('?') == -1 ? "?" : "&", m_sGetParameters);
			byte[] aPost = null;
			if (m_sPostParameters != null && m_sPostParameters != "")
				aPost = Encoding.ASCII.GetBytes(m_sPostParameters);
			m_bTimeOut = false;
			m_oTimer.Stop();
			m_oTimer.Start();
			m_oBrowser.Navigate(sUrl, aPost);
		}

		/// <summary>Shows the screen.</summary>
		public void show()
		{
			Show();
			BringToFront();
		}

		/// <summary>Hides the screen unless a closing handler cancels.</summary>
		public void hide()
		{
			CancelEventArgs e = new CancelEventArgs();
			if (closing != null)
				closing(e);
			if (!e.Cancel)
				Hide();
		}

		private void Browser_DocumentCompleted(object sender, string url)
		{
			m_oTimer.Stop();
			if (documentComplete != null)
				documentComplete(url);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			m_oTimer.Stop();
			m_oBrowser.Stop();
			m_bTimeOut = true;
			if (documentComplete != null)
				documentComplete(m_sUrl);
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			if (button1Clicked != null)
				button1Clicked(this, e);
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			if (CancelarTPV != null)
				CancelarTPV(this, e);
		}
	}
}
