/*
 * Runs WebCatalogManager.DownloadCatalog on a BackgroundWorker once the dialog is shown. The
 * catalogue's OnDownloadProducts event, raised on the worker thread, is passed on through
 * ReportProgress to the UI thread. A string state (the catalogue file name) means the file is
 * still downloading; a DataRow means a product row was just written. On completion DownloadOK
 * records the outcome: success raises CatalogDownloadEnd and closes with OK, and failure leaves
 * the dialog open on the error text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace fenvavik.Catalog
{
	/// <summary>
	/// The modal catalogue download dialog. Shown, it has the catalogue downloaded and the products
	/// updated, with the progress and a log of the products; it closes itself when all went well,
	/// otherwise it shows the error until Continue is pressed (Continue also cancels a download).
	/// </summary>
	public class iDeskDownloadCatalog : Form
	{
		/// <summary>
		/// Raised on the UI thread only after a successful download, while the dialog is still
		/// showing, just before it closes with OK.
		/// </summary>
		public delegate void delegateCatalogDownloadEnd();
		public event delegateCatalogDownloadEnd CatalogDownloadEnd;

		private WebCatalogManager m_oCatalog;
		private iDeskDownloadCatalogLocalization m_oLocale;
		private BackgroundWorker m_oWorker = new BackgroundWorker();
		private Label m_lblState = new Label();
		private ProgressBar m_oProgress = new ProgressBar();
		private ListView m_lvLog = new ListView();
		private Button m_btnContinue = new Button();
		/// <summary>
		/// Reset in OnShown and set only when the worker completes, so it stays false while a
		/// download runs.
		/// </summary>
		private bool m_bDownloadOK;

		/// <summary>
		/// The dialog of the catalogue given, with its texts; appearance (may be null) and images
		/// folder are not used.
		/// </summary>
		public iDeskDownloadCatalog(WebCatalogManager catalog, iDeskDownloadCatalogLocalization locale, DownloadCatalogAppearance appearance, string imagesFolder)
		{
			m_oCatalog = catalog;
			m_oLocale = locale;
			Text = locale.localeFormTitle;
			ClientSize = new Size(480, 320);
			StartPosition = FormStartPosition.CenterScreen;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			m_lblState.SetBounds(10, 10, 460, 20);
			m_lblState.Text = locale.localeInit;
			m_oProgress.SetBounds(10, 35, 460, 20);
			m_lvLog.SetBounds(10, 65, 460, 210);
			m_lvLog.View = View.Details;
			m_lvLog.Columns.Add(locale.localeLogHeaderOK, 60);
			m_lvLog.Columns.Add(locale.localeProduct, 120);
			m_lvLog.Columns.Add(locale.localeLogHeaderName, 260);
			m_btnContinue.SetBounds(370, 285, 100, 25);
			m_btnContinue.Text = locale.localeContinue;
			m_btnContinue.Click += new EventHandler(m_btnContinue_Click);
			Controls.AddRange(new Control[] { m_lblState, m_oProgress, m_lvLog, m_btnContinue });
			m_oWorker.WorkerReportsProgress = true;
			m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
			m_oWorker.ProgressChanged += new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
			m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
			m_oCatalog.OnDownloadProducts += new WebCatalogManager.OnDownloadingProducts(m_oCatalog_OnDownloadProducts);
		}

		public bool DownloadOK
		{
			get { return m_bDownloadOK; }
		}

		/// <summary>
		/// Starts the download.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_bDownloadOK = false;
			m_lvLog.Items.Clear();
			// A second show during a running download must not call RunWorkerAsync again, which
			// throws while the worker is busy.
			if (!m_oWorker.IsBusy)
				m_oWorker.RunWorkerAsync();
		}

		private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = m_oCatalog.DownloadCatalog();
		}

		private void m_oCatalog_OnDownloadProducts(int iProgress, object product)
		{
			// Events raised while this dialog's worker is idle are dropped; ReportProgress
			// marshals the rest to the UI thread.
			if (m_oWorker.IsBusy)
				m_oWorker.ReportProgress(iProgress, product);
		}

		private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// ProgressBar.Value throws outside 0..100, so the value is clamped; for the third of
			// four product rows the catalogue sends 3*100/4 = 75.
			m_oProgress.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
			DataRow oRow = e.UserState as DataRow;
			// Not a product row, as during the file download, so only the status line changes.
			if (oRow == null)
			{
				m_lblState.Text = String.Format("{0} {1}", m_oLocale.localeProgressDownload, e.UserState);
				return;
			}
			string sName = oRow.Table.Columns.Contains("ProductName") ? oRow["ProductName"].ToString() : "";
			string sKind = oRow.Table.Columns.Contains("iWorkType") ? oRow["iWorkType"].ToString() : "";
			m_lblState.Text = String.Format("{0} {1}", m_oLocale.localeUpdating, sName);
			m_lvLog.Items.Add(new ListViewItem(new string[] { "OK", kindTitle(sKind), sName }));
		}

		private string kindTitle(string workType)
		{
			// iWorkType arrives as text from the row; any other value, including empty, falls back
			// to the unknown title.
			switch (workType)
			{
				case "1": return m_oLocale.localePrintTitle;
				case "2": return m_oLocale.localeAlbumTitle;
				case "3": return m_oLocale.localeGiftTitle;
				case "4": return m_oLocale.localeCompositionTitle;
			}
			return m_oLocale.localeUnknown;
		}

		private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// e.Error is tested first because reading e.Result after DoWork threw would throw;
			// DownloadCatalog returns false for its own failures.
			m_bDownloadOK = e.Error == null && (bool)e.Result;
			if (!m_bDownloadOK)
			{
				m_lblState.Text = m_oLocale.localeMessageDownloadError;
				return;
			}
			// If Continue already closed the dialog, completion neither raises CatalogDownloadEnd
			// nor sets DialogResult.
			if (!Visible)
				return;
			if (CatalogDownloadEnd != null)
				CatalogDownloadEnd();
			DialogResult = DialogResult.OK;
		}

		private void m_btnContinue_Click(object sender, EventArgs e)
		{
			// During a download m_bDownloadOK is still false, so Continue closes with Cancel; the
			// worker is left to finish.
			DialogResult = m_bDownloadOK ? DialogResult.OK : DialogResult.Cancel;
		}
	}
}
