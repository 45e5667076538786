using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace fenvavik.iDesk
{
	/// <summary>
	/// The program's message box (modal, one to five buttons) and its progress window.
	/// </summary>
	public class iDeskMessageBoxController
	{
		private static readonly DialogResult[] m_aResults = new DialogResult[] { DialogResult.OK, DialogResult.Cancel, DialogResult.Yes, DialogResult.No, DialogResult.Retry };

		private string m_sImagesFolder;
		private iDeskMessageBoxAppearance m_oAppearance;
		private Form m_oProgressForm;
		private Label m_oProgressLabel;
		private ProgressBar m_oProgressBar;

		/// <summary>
		/// A controller whose windows take their look from the appearance and the images folder.
		/// </summary>
		public iDeskMessageBoxController(string imagesFolder, iDeskMessageBoxAppearance appearance)
		{
			m_sImagesFolder = imagesFolder;
			m_oAppearance = appearance;
		}

		/// <summary>
		/// Shows a modal message with a button for each non-null text. The first button answers
		/// OK, the second Cancel, the others Yes, No and Retry.
		/// </summary>
		public DialogResult ShowMessage(IWin32Window owner, string text, MessageType type, params string[] buttons)
		{
			using (Form oForm = CreateForm())
			{
				PictureBox oIcon = new PictureBox();
				oIcon.SetBounds(16, 16, 32, 32);
				oIcon.Image = GetIcon(type).ToBitmap();
				Label oText = new Label();
				oText.SetBounds(64, 16, 340, 110);
				oText.Text = text;
				oForm.Controls.Add(oIcon);
				oForm.Controls.Add(oText);

				int iLeft = 404;
				for (int i = Math.Min(buttons.Length, m_aResults.Length) - 1; i >= 0; i--)
				{
					if (buttons[i] == null)
						continue;
					Button oButton = new Button();
					iLeft -= 84;
					oButton.SetBounds(iLeft, 136, 80, 28);
					oButton.Text = buttons[i];
					oButton.DialogResult = m_aResults[i];
					oForm.Controls.Add(oButton);
					oForm.AcceptButton = oButton;
				}
				return oForm.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Builds the progress window with its title; ShowWindow shows it.
		/// </summary>
		public void ShowProgress(IWin32Window owner, string title, bool showCancelButton)
		{
			CloseProgress2();
			m_oProgressForm = CreateForm();
			m_oProgressForm.Owner = owner as Form;
			m_oProgressLabel = new Label();
			m_oProgressLabel.SetBounds(16, 16, 388, 60);
			m_oProgressLabel.Text = title;
			m_oProgressBar = new ProgressBar();
			m_oProgressBar.SetBounds(16, 90, 388, 24);
			m_oProgressForm.Controls.Add(m_oProgressLabel);
			m_oProgressForm.Controls.Add(m_oProgressBar);
			if (showCancelButton)
			{
				Button oCancel = new Button();
				oCancel.SetBounds(324, 136, 80, 28);
				oCancel.Text = "Cancel";
				oCancel.Click += new EventHandler(Cancel_Click);
				m_oProgressForm.Controls.Add(oCancel);
			}
		}

		/// <summary>
		/// Shows the progress window built by ShowProgress.
		/// </summary>
		public void ShowWindow()
		{
			if (m_oProgressForm == null)
				return;
			m_oProgressForm.Show();
			m_oProgressForm.Refresh();
		}

		/// <summary>
		/// Progress shown, from 0 to 100.
		/// </summary>
		public int Progress
		{
			set
			{
				if (m_oProgressForm == null)
					return;
				m_oProgressBar.Value = Math.Max(0, Math.Min(100, value));
				m_oProgressForm.Refresh();
			}
		}

		/// <summary>
		/// Text shown above the progress bar.
		/// </summary>
		public string Text
		{
			set
			{
				if (m_oProgressForm == null)
					return;
				m_oProgressLabel.Text = value;
				m_oProgressForm.Refresh();
			}
		}

		/// <summary>
		/// Hides the progress window.
		/// </summary>
		public void CloseProgress()
		{
			if (m_oProgressForm != null)
				m_oProgressForm.Hide();
		}

		/// <summary>
		/// Closes the progress window and frees it.
		/// </summary>
		public void CloseProgress2()
		{
			if (m_oProgressForm == null)
				return;
			m_oProgressForm.Close();
			m_oProgressForm.Dispose();
			m_oProgressForm = null;
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			CloseProgress();
		}

		private Form CreateForm()
		{
			Form oForm = new Form();
			oForm.FormBorderStyle = FormBorderStyle.FixedDialog;
			oForm.StartPosition = FormStartPosition.CenterScreen;
			oForm.ControlBox = false;
			oForm.ShowInTaskbar = false;
			oForm.TopMost = true;
			oForm.ClientSize = new Size(420, 180);
			string sImage = Path.Combine(m_sImagesFolder, m_oAppearance.BackgroundImage);
			if (m_oAppearance.BackgroundImage != "" && File.Exists(sImage))
			{
				oForm.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(sImage)));
				oForm.BackgroundImageLayout = ImageLayout.Stretch;
			}
			return oForm;
		}

		private static Icon GetIcon(MessageType type)
		{
			switch (type)
			{
				case MessageType.Question:
				case MessageType.DIALOG:
					return SystemIcons.Question;
				case MessageType.Warning:
					return SystemIcons.Warning;
				case MessageType.Error:
					return SystemIcons.Error;
			}
			return SystemIcons.Information;
		}
	}
}
