/*
 * Builds the module choice as a top-down stack of labels, buttons and a language list, and turns
 * clicks into events for the host. Every button shares one click handler that picks the event by
 * sender. The language list raises LangChanged only on a user choice, with a flag muting it while
 * code fills or sets the list. The host should set LanguageDescriptions before CurrentLang, since
 * CurrentLang searches that array.
 */
using System;
using System.Windows.Forms;
using fenvavik.utils.MultiLanguage;

namespace fenvavik.iDeskSelectModule
{
	/// <summary>
	/// Receives the code of the chosen language, taken from the array entry at the list's index.
	/// </summary>
	public delegate void OnLangChange(string newLangCode);

	/// <summary>
	/// Receives the section the help was asked from; this screen always passes SelectModule.
	/// </summary>
	public delegate void OnHelp(HelpSection hs);

	/// <summary>
	/// Part of the program the help is asked from.
	/// </summary>
	public enum HelpSection
	{
		SelectModule
	}

	/// <summary>
	/// The module choice: prints, albums/gifts/compositions, open a saved project, the order queue,
	/// go back, help and the language list.
	/// </summary>
	public class iDeskSelectModuleController : UserControl
	{
		public event EventHandler CopiasButtonClick;
		public event EventHandler OthersButtonClick;
		public event OnLangChange LangChanged;
		public event EventHandler OpenAlbumClick;
		public event EventHandler ViewOrdersClick;
		public event EventHandler ViewGoBackClick;
		public event OnHelp HelpClick;

		private iDeskSelectModuleLocalization m_oLocalization;
		private Label m_lblTitle;
		private Label m_lblInfo;
		private Label m_lblLanguage;
		private Label m_lblRights;
		private Button m_btnCopias;
		private Button m_btnOthers;
		private Button m_btnLoadAlbum;
		private Button m_btnLoadOrders;
		private Button m_btnGoBack;
		private ComboBox m_cmbLanguages;
		private LanguageDescription[] m_aLanguages = new LanguageDescription[0];
		/// <summary>
		/// True while code fills or selects the language list, so the change events this causes are
		/// not reported as a user choice.
		/// </summary>
		private bool m_bSettingLang;

		/// <summary>
		/// The screen with its texts.
		/// </summary>
		public iDeskSelectModuleController(string imagesFolder, iDeskSelectModuleAppearence appearance, iDeskSelectModuleLocalization localization)
		{
			// Controls stack in the order they are added, title first and rights text last.
			FlowLayoutPanel oPanel = new FlowLayoutPanel();
			oPanel.FlowDirection = FlowDirection.TopDown;
			oPanel.Dock = DockStyle.Fill;
			m_lblTitle = NewLabel(oPanel);
			m_lblInfo = NewLabel(oPanel);
			m_btnCopias = NewButton(oPanel, "btnCopias");
			m_btnOthers = NewButton(oPanel, "btnOthers");
			m_btnLoadAlbum = NewButton(oPanel, "btnLoadAlbum");
			m_btnLoadOrders = NewButton(oPanel, "btnLoadOrders");
			m_btnGoBack = NewButton(oPanel, "btnGoBack");
			m_btnGoBack.Visible = false;
			// Kept in no field; Button_Click treats any sender that is not one of the five button
			// fields as this button.
			Button btnHelp = NewButton(oPanel, "btnHelp");
			btnHelp.Text = "?";
			m_lblLanguage = NewLabel(oPanel);
			m_cmbLanguages = new ComboBox();
			m_cmbLanguages.Name = "cmbLanguages";
			m_cmbLanguages.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cmbLanguages.SelectedIndexChanged += new EventHandler(Languages_SelectedIndexChanged);
			oPanel.Controls.Add(m_cmbLanguages);
			m_lblRights = NewLabel(oPanel);
			Controls.Add(oPanel);
			// Set last because its setter writes to the controls made above; a null localization
			// throws here.
			Localization = localization;
		}

		private Label NewLabel(Control parent)
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			parent.Controls.Add(lbl);
			return lbl;
		}

		private Button NewButton(Control parent, string name)
		{
			Button btn = new Button();
			btn.Name = name;
			btn.AutoSize = true;
			btn.Click += new EventHandler(Button_Click);
			parent.Controls.Add(btn);
			return btn;
		}

		public Control Control
		{
			get { return this; }
		}

		public iDeskSelectModuleLocalization Localization
		{
			get { return m_oLocalization; }
			set
			{
				m_oLocalization = value;
				m_lblTitle.Text = value.LocaleNewOrder;
				m_lblInfo.Text = value.LocaleInfo_SelectModule;
				m_btnCopias.Text = value.LocaleButtonCopias;
				m_btnOthers.Text = value.LocaleButtonOthers;
				m_btnLoadAlbum.Text = value.LocaleButtonLoadAlbum;
				m_btnLoadOrders.Text = value.LocaleButtonLoadOrders;
				m_btnGoBack.Text = value.LocaleButtonGoBack;
				m_lblLanguage.Text = value.LocaleLanguageSelection;
				m_lblRights.Text = value.LocaleFenvavikRights;
			}
		}

		public LanguageDescription[] LanguageDescriptions
		{
			set
			{
				m_aLanguages = value;
				m_bSettingLang = true;
				// Items go in array order, so list index i is array entry i, which CurrentLang and
				// the change handler depend on; clearing also drops the selection to -1.
				m_cmbLanguages.Items.Clear();
				foreach (LanguageDescription oLang in value)
					m_cmbLanguages.Items.Add(oLang.name);
				m_bSettingLang = false;
			}
		}

		public string CurrentLang
		{
			set
			{
				m_bSettingLang = true;
				// Compares ignoring case, so "es" selects an entry with code "ES"; with no match
				// the selection stays as it was, and with several matches the last one wins.
				for (int i = 0; i < m_aLanguages.Length; i++)
				{
					if (String.Compare(m_aLanguages[i].langCode, value, true) == 0)
						m_cmbLanguages.SelectedIndex = i;
				}
				m_bSettingLang = false;
			}
		}

		public bool DisableCopias
		{
			set { m_btnCopias.Enabled = !value; }
		}

		public bool VisibleCopias
		{
			set { m_btnCopias.Visible = value; }
		}

		public bool VisibleAlbums
		{
			set { m_btnOthers.Visible = value; }
		}

		public bool VisibleLoadAlbum
		{
			set { m_btnLoadAlbum.Visible = value; }
		}

		public bool VisibleGoBack
		{
			set { m_btnGoBack.Visible = value; }
		}

		private void Button_Click(object sender, EventArgs e)
		{
			EventHandler oHandler = null;
			if (sender == m_btnCopias)
				oHandler = CopiasButtonClick;
			else if (sender == m_btnOthers)
				oHandler = OthersButtonClick;
			else if (sender == m_btnLoadAlbum)
				oHandler = OpenAlbumClick;
			else if (sender == m_btnLoadOrders)
				oHandler = ViewOrdersClick;
			else if (sender == m_btnGoBack)
				oHandler = ViewGoBackClick;
			else if (HelpClick != null)
				HelpClick(HelpSection.SelectModule);
			// The help branch leaves oHandler null, so nothing more is raised for it; a button
			// whose event has no subscriber does nothing.
			if (oHandler != null)
				oHandler(this, e);
		}

		private void Languages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The -1 check covers the list being emptied; the flag skips changes made by code.
			if (!m_bSettingLang && m_cmbLanguages.SelectedIndex != -1 && LangChanged != null)
				LangChanged(m_aLanguages[m_cmbLanguages.SelectedIndex].langCode);
		}
	}
}
