using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.utils;

namespace fenvavik.Catalog
{
	/// <summary>
	/// The modal template download dialog: shown, it has the template that the catalogue prepared
	/// (WebCatalogManager.DownloadTemplate) downloaded with its progress, and closes with OK when
	/// it is there; on an error or on Cancel it closes with Cancel.
	/// </summary>
	public class DownloadTemplate : Form
	{
		private WebCatalogManager m_oCatalog;
		private BackgroundWorker m_oWorker = new BackgroundWorker();
		private Label m_lblText = new Label();
		private ProgressBar m_oProgress = new ProgressBar();
		private Button m_btnCancel = new Button();
		private bool m_bError;

		/// <summary>
		/// The dialog of the catalogue given.
		/// </summary>
		public DownloadTemplate(WebCatalogManager catalog)
		{
			m_oCatalog = catalog;
			ClientSize = new Size(360, 110);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			m_lblText.SetBounds(10, 10, 340, 20);
			m_oProgress.SetBounds(10, 35, 340, 20);
			m_btnCancel.SetBounds(250, 70, 100, 25);
			m_btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { m_lblText, m_oProgress, m_btnCancel });
			m_oWorker.WorkerReportsProgress = true;
			m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);
			m_oWorker.ProgressChanged += new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
			m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
			m_oCatalog.OnDownloadTemplateEnd += new WebCatalogManager.OnDownloadTemplateEnded(m_oCatalog_OnDownloadTemplateEnd);
		}

		/// <summary>
		/// Starts the download, with the catalogue's texts.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Text = m_oCatalog.Locale.LocaleFormCaptionText;
			m_lblText.Text = m_oCatalog.Locale.LocaleDescargando;
			m_btnCancel.Text = m_oCatalog.Locale.LocaleBtnCancel;
			m_oProgress.Value = 0;
			if (!m_oWorker.IsBusy)
				m_oWorker.RunWorkerAsync();
		}

		private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			m_oCatalog.downloadPreparedTemplate(new FtpProgress(m_oWorker.ReportProgress));
		}

		private void m_oCatalog_OnDownloadTemplateEnd(bool error, fenvavik.ProductModel.Products.Product prod)
		{
			m_bError = error;
		}

		private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			m_oProgress.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
			m_lblText.Text = String.Format("{0} {1}%", m_oCatalog.Locale.LocaleDownloadProgressText, e.ProgressPercentage);
		}

		private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (Visible)
				DialogResult = m_bError ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}
