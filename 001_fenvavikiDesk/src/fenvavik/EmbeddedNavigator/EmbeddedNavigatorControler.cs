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
		public delegate void DocumentCompleteHandler(string url);
		public delegate void ClosingHandler(CancelEventArgs e);

		public event DocumentCompleteHandler documentComplete;
		public event ClosingHandler closing;
		public event EventHandler button1Clicked;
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

		public Control Control
		{
			get { return this; }
		}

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

		public string Url
		{
			get { return m_sUrl; }
			set { m_sUrl = value; }
		}

		public string GetParameters
		{
			set { m_sGetParameters = value; }
		}

		public string PostParameters
		{
			set { m_sPostParameters = value; }
		}

		public bool CancelButtonVisible
		{
			set { m_btnCancel.Visible = value; }
		}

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

		/// <summary>
		/// Shows the screen.
		/// </summary>
		public void show()
		{
			Show();
			BringToFront();
		}

		/// <summary>
		/// Hides the screen unless a closing handler cancels.
		/// </summary>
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
