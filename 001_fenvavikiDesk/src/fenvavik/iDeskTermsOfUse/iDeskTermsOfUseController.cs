/*
 * Shows the terms of use in a read-only scrolling text box, with a title above and a rights line
 * and a button row below. Clicks on the two buttons come out as ButtonRight1 and ButtonRight2,
 * with the control as sender. The Localization setter writes the captions and the TermsOfUse
 * setter writes the body text.
 */
using System;
using System.Windows.Forms;

namespace fenvavik.iDeskTermsOfUse
{
	/// <summary>
	/// The terms of use: their text, and accept and cancel buttons.
	/// </summary>
	public class iDeskTermsOfUseController : UserControl
	{
		public event EventHandler ButtonRight1;
		public event EventHandler ButtonRight2;

		private iDeskTermsOfUseLocalization m_oLocalization;
		private Label m_lblTitle;
		private Label m_lblRights;
		private TextBox m_txtTerms;
		private Button m_btnRight1;
		private Button m_btnRight2;

		/// <summary>
		/// The screen with its texts.
		/// </summary>
		public iDeskTermsOfUseController(string imagesFolder, iDeskTermsOfUseAppearance appearance, iDeskTermsOfUseLocalization localization)
		{
			m_lblTitle = new Label();
			m_lblTitle.Dock = DockStyle.Top;
			m_lblTitle.Height = 30;
			m_txtTerms = new TextBox();
			m_txtTerms.Name = "terms";
			m_txtTerms.Multiline = true;
			m_txtTerms.ReadOnly = true;
			m_txtTerms.ScrollBars = ScrollBars.Vertical;
			m_txtTerms.Dock = DockStyle.Fill;
			m_lblRights = new Label();
			m_lblRights.Dock = DockStyle.Bottom;

			FlowLayoutPanel oButtons = new FlowLayoutPanel();
			// Right to left: the first button added, btnRight1, sits at the right edge, and
			// btnRight2 sits to its left.
			oButtons.FlowDirection = FlowDirection.RightToLeft;
			oButtons.Dock = DockStyle.Bottom;
			oButtons.Height = 40;
			m_btnRight1 = new Button();
			m_btnRight1.Name = "btnRight1";
			m_btnRight1.AutoSize = true;
			m_btnRight1.Click += new EventHandler(Right1_Click);
			m_btnRight2 = new Button();
			m_btnRight2.Name = "btnRight2";
			m_btnRight2.AutoSize = true;
			m_btnRight2.Click += new EventHandler(Right2_Click);
			oButtons.Controls.Add(m_btnRight1);
			oButtons.Controls.Add(m_btnRight2);

			// Docking runs from the last control added to the first. The buttons take the very
			// bottom, the rights line sits above them, the title takes the top, and the text box,
			// added first, fills what is left.
			Controls.Add(m_txtTerms);
			Controls.Add(m_lblTitle);
			Controls.Add(m_lblRights);
			Controls.Add(oButtons);
			// The setter reads localization's fields, so it must not be null.
			Localization = localization;
		}

		public Control Control
		{
			get { return this; }
		}

		public iDeskTermsOfUseLocalization Localization
		{
			get { return m_oLocalization; }
			set
			{
				m_oLocalization = value;
				m_lblTitle.Text = value.LocaleTitleTermsOfUse;
				m_lblRights.Text = value.LocaleFenvavikRights;
				m_btnRight1.Text = value.LocaleButtonRight1;
				m_btnRight2.Text = value.LocaleButtonRight2;
			}
		}

		public string TermsOfUse
		{
			set { m_txtTerms.Text = value; }
		}

		private void Right1_Click(object sender, EventArgs e)
		{
			if (ButtonRight1 != null)
				ButtonRight1(this, e);
		}

		private void Right2_Click(object sender, EventArgs e)
		{
			if (ButtonRight2 != null)
				ButtonRight2(this, e);
		}
	}
}
