using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvavik.iDeskOrderOutput
{
	/// <summary>
	/// Screen where the customer saves the finished order to a CD or to a folder, or goes back
	/// to the summary.
	/// </summary>
	public class iDeskOrderOutputController : UserControl
	{
		public event EventHandler SaveCDClick;
		public event EventHandler SaveFolderClick;
		public event EventHandler GoBackClick;

		private OutputTypes m_eSelected = OutputTypes.CDRom;
		private iDeskOrderOutputLocalization m_oLocales;
		private Label m_oTitle = new Label();
		private Label m_oInfo = new Label();
		private Label m_oRights = new Label();
		private Button m_oCD = new Button();
		private Button m_oFolder = new Button();
		private Button m_oGoBack = new Button();

		/// <summary>
		/// Builds the screen with its texts; the icons folder and the appearance are not used.
		/// </summary>
		public iDeskOrderOutputController(string iconPath, iDeskOrderOutputLocalization locale, iDeskOrderOutputAppearance appearance)
		{
			m_oTitle.SetBounds(20, 10, 600, 30);
			m_oTitle.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
			m_oInfo.SetBounds(20, 50, 600, 40);
			m_oCD.SetBounds(20, 100, 280, 80);
			m_oFolder.SetBounds(320, 100, 280, 80);
			m_oGoBack.SetBounds(20, 200, 140, 32);
			m_oRights.Dock = DockStyle.Bottom;
			m_oCD.Click += new EventHandler(CD_Click);
			m_oFolder.Click += new EventHandler(Folder_Click);
			m_oGoBack.Click += new EventHandler(GoBack_Click);
			Controls.AddRange(new Control[] { m_oTitle, m_oInfo, m_oCD, m_oFolder, m_oGoBack, m_oRights });
			Locales = locale;
			Visible = false;
		}

		public Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Ends the output of an order: the screen is hidden and stays in the main window, to be
		/// shown again for the next order.
		/// </summary>
		public new void Dispose()
		{
			Hide();
		}

		public OutputTypes selected
		{
			get { return m_eSelected; }
		}

		public iDeskOrderOutputLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				m_oTitle.Text = value.FormTitle;
				m_oInfo.Text = value.DefaultInfo;
				m_oCD.Text = String.Format("{0}\n{1}", value.SaveToCDTitle, value.SaveToCD);
				m_oFolder.Text = String.Format("{0}\n{1}", value.SaveToFolderTitle, value.SaveToFolder);
				m_oGoBack.Text = value.GoBack;
				m_oRights.Text = value.FenvavikRight;
			}
		}

		private void CD_Click(object sender, EventArgs e)
		{
			m_eSelected = OutputTypes.CDRom;
			if (SaveCDClick != null)
				SaveCDClick(this, e);
		}

		private void Folder_Click(object sender, EventArgs e)
		{
			m_eSelected = OutputTypes.Folder;
			if (SaveFolderClick != null)
				SaveFolderClick(this, e);
		}

		private void GoBack_Click(object sender, EventArgs e)
		{
			if (GoBackClick != null)
				GoBackClick(this, e);
		}
	}
}
