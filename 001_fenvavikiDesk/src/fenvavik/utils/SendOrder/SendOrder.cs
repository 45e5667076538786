using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using fenvavik.utils.MultiLanguage;

namespace fenvavik.utils.SendOrder
{
	/// <summary>
	/// The order sending window. Each subfolder of the local folder is an order (named by its
	/// number); one holding end.xml has been sent. With an FTP account, showing the window uploads
	/// the pending orders to the laboratory's server, one folder per order, with end.xml last; a
	/// failed upload is tried three times, then it stays pending. The folder method only lists.
	/// </summary>
	public class SendOrder : Form
	{
		public delegate void TestFTPProgressEventHandler(int percent);
		public delegate void TestFTPErrorEventHandler(string message);

		public event OrderSended OnOrderSended;
		public event OrderSending OnOrderSending;
		public event OrderSended OnOrderSendedFTP2;
		public event TestFTPProgressEventHandler TestFTPProgress;
		public event TestFTPErrorEventHandler TestFTPError;

		private const int RETRIES = 3;
		private const string END_FILE = "end.xml";

		private string m_sUser;
		private string m_sPassword;
		private string m_sAddress;
		private int m_iPort;
		private string m_sLocalFolder;
		private fenvavik.OrderWebServices.OrderWebServices m_oOrderService;
		private DiccionarioPlus m_oTranslator;
		private SendOrderLocalization m_oLocale = new SendOrderLocalization();
		private string m_sLang;
		private string m_sCryptWord;
		private bool m_bFtp;
		private Queue m_oQueue = new Queue();
		private int m_iTries;
		private BackgroundWorker m_oWorker = new BackgroundWorker();

		private GroupBox m_gbSend = new GroupBox();
		private Label m_lblOrder = new Label();
		private Label m_lblState = new Label();
		private ProgressBar m_oProgress = new ProgressBar();
		private TabControl m_oTabs = new TabControl();
		private ListView m_lvPending = new ListView();
		private ListView m_lvHistorial = new ListView();
		private Button m_btnReprocess = new Button();

		/// <summary>
		/// The window of the folder method: lists the orders of outFolder.
		/// </summary>
		public SendOrder(string outFolder)
		{
			m_sLocalFolder = outFolder;
			build();
		}

		/// <summary>
		/// The window of the FTP method: uploads the orders queued in localFolder to the server.
		/// </summary>
		public SendOrder(string ftpUser, string ftpPassword, string ftpAddress, int port, string localFolder, DiccionarioPlus translator)
		{
			m_sUser = ftpUser;
			m_sPassword = ftpPassword;
			m_sAddress = ftpAddress;
			m_iPort = port;
			m_sLocalFolder = localFolder;
			m_oTranslator = translator;
			m_bFtp = true;
			build();
		}

		/// <summary>
		/// The window of the FTP method with the order service (ftp2): the sent event is OnOrderSendedFTP2.
		/// </summary>
		public SendOrder(string ftpUser, string ftpPassword, string ftpAddress, int port, string localFolder,
			fenvavik.OrderWebServices.OrderWebServices orderService, DiccionarioPlus translator)
			: this(ftpUser, ftpPassword, ftpAddress, port, localFolder, translator)
		{
			m_oOrderService = orderService;
		}

		private void build()
		{
			ClientSize = new Size(560, 400);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			m_gbSend.SetBounds(10, 5, 540, 85);
			m_lblOrder.SetBounds(10, 18, 520, 18);
			m_lblState.SetBounds(10, 38, 520, 18);
			m_oProgress.SetBounds(10, 58, 520, 18);
			m_gbSend.Controls.AddRange(new Control[] { m_lblOrder, m_lblState, m_oProgress });
			m_oTabs.SetBounds(10, 95, 540, 260);
			m_lvPending.Name = "lvPending";
			m_lvHistorial.Name = "lvHistorial";
			foreach (ListView lv in new ListView[] { m_lvPending, m_lvHistorial })
			{
				lv.View = View.Details;
				lv.Dock = DockStyle.Fill;
				for (int i = 0; i < 4; i++)
					lv.Columns.Add("", i == 0 ? 200 : 100);
				TabPage oPage = new TabPage();
				oPage.Controls.Add(lv);
				m_oTabs.TabPages.Add(oPage);
			}
			m_btnReprocess.SetBounds(450, 365, 100, 25);
			m_btnReprocess.Enabled = m_bFtp;
			m_btnReprocess.Click += new EventHandler(m_btnReprocess_Click);
			Controls.AddRange(new Control[] { m_gbSend, m_oTabs, m_btnReprocess });
			m_oWorker.WorkerReportsProgress = true;
			m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
			m_oWorker.ProgressChanged += new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
			m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
		}

		public SendOrderLocalization Locale
		{
			get { return m_oLocale; }
			set { m_oLocale = value; }
		}

		public string Lang
		{
			set { m_sLang = value; }
		}

		public string InternalCryptWord
		{
			set { m_sCryptWord = value; }
		}

		/// <summary>
		/// Takes the translator of a new language.
		/// </summary>
		public void InitLang(DiccionarioPlus translator)
		{
			m_oTranslator = translator;
			m_sLang = translator.SelectedLangCode;
		}

		/// <summary>
		/// Makes the local folder if missing, puts the texts on and fills the pending and sent lists.
		/// </summary>
		public void HistorialDirectorios()
		{
			Directory.CreateDirectory(m_sLocalFolder);
			Text = m_oLocale.LocaleSendOrderTitle;
			m_gbSend.Text = m_oLocale.LocaleSendOrderGroupTitle;
			m_oTabs.TabPages[0].Text = m_oLocale.LocaleSendOrderPending;
			m_oTabs.TabPages[1].Text = m_oLocale.LocaleSendOrderHistorial;
			m_btnReprocess.Text = m_oLocale.LocaleSendOrderReprocess;
			m_lvPending.Items.Clear();
			m_lvHistorial.Items.Clear();
			foreach (ListView lv in new ListView[] { m_lvPending, m_lvHistorial })
			{
				lv.Columns[0].Text = m_oLocale.LocaleSendOrderOrder;
				lv.Columns[1].Text = m_oLocale.LocaleSendOrderFiles;
				lv.Columns[2].Text = m_oLocale.LocaleSendOrderSize;
				lv.Columns[3].Text = m_oLocale.LocaleSendOrderState;
			}
			string[] aOrders = Directory.GetDirectories(m_sLocalFolder);
			Array.Sort(aOrders);
			foreach (string sOrder in aOrders)
			{
				bool bSent = File.Exists(Path.Combine(sOrder, END_FILE));
				long lSize = 0;
				string[] aFiles = Directory.GetFiles(sOrder, "*", SearchOption.AllDirectories);
				foreach (string sFile in aFiles)
					lSize += new FileInfo(sFile).Length;
				(bSent ? m_lvHistorial : m_lvPending).Items.Add(new ListViewItem(new string[] { Path.GetFileName(sOrder),
					aFiles.Length.ToString(), String.Format("{0} {1}", lSize, m_oLocale.LocaleSendOrderBytes),
					bSent ? m_oLocale.LocaleSendOrderSended : m_oLocale.LocaleSendOrderPending }));
			}
		}

		private FtpClient ftp()
		{
			return new FtpClient(m_sAddress, m_iPort, m_sUser, m_sPassword, 30000);
		}

		/// <summary>
		/// Tests the connection to the server (the folder method: that the folder is there),
		/// raising TestFTPProgress, and TestFTPError on failure.
		/// </summary>
		public bool ComprobarConexionFTP()
		{
			if (!m_bFtp)
				return Directory.Exists(m_sLocalFolder);
			if (TestFTPProgress != null)
				TestFTPProgress(0);
			string sError = null;
			try
			{
				ftp().ListDirectory("");
			}
			catch (Exception e)
			{
				sError = e.Message;
			}
			if (sError != null)
			{
				if (TestFTPError != null)
					TestFTPError(sError);
				return false;
			}
			if (TestFTPProgress != null)
				TestFTPProgress(100);
			return true;
		}

		/// <summary>
		/// Starts the upload of the pending orders.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			HistorialDirectorios();
			startSending();
		}

		/// <summary>
		/// A window shown without owner is hidden, not closed, by its close box.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!Modal && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		private void m_btnReprocess_Click(object sender, EventArgs e)
		{
			startSending();
		}

		private void startSending()
		{
			if (!m_bFtp || m_oWorker.IsBusy)
				return;
			m_oQueue.Clear();
			foreach (ListViewItem oItem in m_lvPending.Items)
				m_oQueue.Enqueue(oItem.Text);
			sendNext();
		}

		private void sendNext()
		{
			if (m_oQueue.Count == 0)
				return;
			string sOrder = (string)m_oQueue.Peek();
			m_iTries = 0;
			m_lblOrder.Text = String.Format("{0} {1}", m_oLocale.LocaleSendOrderInProcessOrder, sOrder);
			if (OnOrderSending != null)
				OnOrderSending(sOrder);
			m_oWorker.RunWorkerAsync(sOrder);
		}

		/// <summary>
		/// Uploads the order folder, end.xml last, and then marks it sent with a local end.xml.
		/// </summary>
		private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string sOrder = (string)e.Argument;
			string sFolder = Path.Combine(m_sLocalFolder, sOrder);
			string sEnd = Path.Combine(sFolder, END_FILE);
			FtpClient oFtp = ftp();
			oFtp.MakeDirectory(sOrder);
			foreach (string sDir in Directory.GetDirectories(sFolder, "*", SearchOption.AllDirectories))
				oFtp.MakeDirectory(sOrder + "/" + sDir.Substring(sFolder.Length + 1));
			string[] aFiles = Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories);
			for (int i = 0; i < aFiles.Length; i++)
			{
				m_oWorker.ReportProgress(i * 100 / aFiles.Length, Path.GetFileName(aFiles[i]));
				oFtp.Upload(aFiles[i], sOrder + "/" + aFiles[i].Substring(sFolder.Length + 1), null);
			}
			File.Create(sEnd).Close();
			try
			{
				oFtp.Upload(sEnd, sOrder + "/" + END_FILE, null);
			}
			catch
			{
				File.Delete(sEnd);
				throw;
			}
			m_oWorker.ReportProgress(100, END_FILE);
			e.Result = sOrder;
		}

		private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			m_oProgress.Value = e.ProgressPercentage;
			m_lblState.Text = String.Format("{0} {1}", m_oLocale.LocaleSendOrderEnvio, e.UserState);
		}

		private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			string sOrder = (string)m_oQueue.Peek();
			if (e.Error != null)
			{
				m_iTries++;
				m_lblState.Text = String.Format("{0} {1}: {2} ({3} {4})", m_oLocale.LocaleSendOrderError1, sOrder, e.Error.Message,
					m_oLocale.LocaleSendOrderRetries, m_iTries);
				if (m_iTries < RETRIES)
				{
					m_oWorker.RunWorkerAsync(sOrder);
					return;
				}
			}
			else
			{
				m_lblState.Text = String.Format("{0} {1}", sOrder, m_oLocale.LocaleSendOrderSended);
			}
			m_oQueue.Dequeue();
			HistorialDirectorios();
			OrderSended oSended = m_oOrderService != null ? OnOrderSendedFTP2 : OnOrderSended;
			if (oSended != null)
				oSended(e.Error == null, sOrder);
			sendNext();
		}
	}
}
