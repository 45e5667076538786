using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace fenvavik.Splash
{
	/// <summary>
	/// The start-up splash window: its image and a line of text telling what is being done.
	/// </summary>
	public class SplashControler
	{
		private Form m_oForm;
		private Label m_oText;

		/// <summary>
		/// Builds the splash window with the appearance's image from the images folder.
		/// </summary>
		public SplashControler(string imagesFolder, SplashAppearance appearance)
		{
			m_oForm = new Form();
			m_oForm.FormBorderStyle = FormBorderStyle.None;
			m_oForm.StartPosition = FormStartPosition.CenterScreen;
			m_oForm.ShowInTaskbar = false;
			m_oForm.ClientSize = new Size(600, 400);
			string sImage = Path.Combine(imagesFolder, appearance.ImagePath);
			if (File.Exists(sImage))
			{
				m_oForm.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(sImage)));
				m_oForm.ClientSize = m_oForm.BackgroundImage.Size;
			}
			m_oText = new Label();
			m_oText.Dock = DockStyle.Bottom;
			m_oText.Height = 24;
			m_oForm.Controls.Add(m_oText);
		}

		/// <summary>
		/// Shows the splash.
		/// </summary>
		public void ShowSplash()
		{
			m_oForm.Show();
			m_oForm.Refresh();
		}

		/// <summary>
		/// Hides the splash.
		/// </summary>
		public void HideSplash()
		{
			m_oForm.Hide();
		}

		/// <summary>
		/// Shows a text on the splash.
		/// </summary>
		public void setText(string text)
		{
			m_oText.Text = text;
			m_oForm.Refresh();
		}

		public bool Visible
		{
			get { return m_oForm.Visible; }
		}
	}
}
