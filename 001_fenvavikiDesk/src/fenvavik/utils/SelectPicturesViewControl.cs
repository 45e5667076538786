using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using fenvavik.utils.Image;

namespace fenvavik.utils
{
	/// <summary>
	/// A strip of thumbnails of the pictures in Paths. A click selects a thumbnail; OnAllPicturesLoaded
	/// is raised once every picture of Paths has been loaded.
	/// </summary>
	public class SelectPicturesViewControl : FlowLayoutPanel
	{
		private string[] m_aPaths;
		private Label m_oLoading = new Label();

		/// <summary>How pictures are picked.</summary>
		public SelectPicturesSelectionMode SelectionMode = SelectPicturesSelectionMode.ALL;
		/// <summary>Image processing of the program, and the folder of its codecs.</summary>
		public ImageProcessing ImProc;
		public string PathCodecs;
		/// <summary>Colours of the thumbnails: AppBackSelectionColor is the back of a selected one, AppInfoTextColor the loading text.</summary>
		public Color AppBackSelectionColor = Color.BlueViolet;
		public Color AppInfoTextColor = Color.Black;
		public Color AppLineSelectionColor = Color.Black;
		public Color AppNoPictureTextColor = Color.Black;
		public Color AppNormalPictureLineColor = Color.Black;
		public Color AppSelectedBackColor1 = Color.White;
		public Color AppSelectedBackTextColor = Color.WhiteSmoke;
		public Color AppSelectedLineColor = Color.DarkGray;
		/// <summary>Text shown while the pictures load.</summary>
		public string LocaleCargando = "";
		/// <summary>Side of a thumbnail in pixels.</summary>
		public int ThumbWidth = 128;

		/// <summary>Raised when all the pictures of Paths are shown.</summary>
		public event EventHandler OnAllPicturesLoaded;

		/// <summary>Makes an empty strip.</summary>
		public SelectPicturesViewControl()
		{
			AutoScroll = true;
			m_oLoading.AutoSize = true;
		}

		/// <summary>Background colour of the strip.</summary>
		public Color BackColor2
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		/// <summary>
		/// Files of the pictures shown; setting it replaces the thumbnails. Null shows none.
		/// </summary>
		public string[] Paths
		{
			get { return m_aPaths; }
			set
			{
				ClearThumbnails();
				m_aPaths = value;
				if (m_aPaths == null)
				{
					return;
				}
				m_oLoading.Text = LocaleCargando;
				m_oLoading.ForeColor = AppInfoTextColor;
				Controls.Add(m_oLoading);
				Refresh();
				foreach (string sPath in m_aPaths)
				{
					PictureBox oThumb = new PictureBox();
					oThumb.Size = new Size(ThumbWidth, ThumbWidth);
					oThumb.SizeMode = PictureBoxSizeMode.Zoom;
					oThumb.Padding = new Padding(3);
					oThumb.Image = LoadThumbnail(sPath);
					oThumb.Click += new EventHandler(Thumb_Click);
					Controls.Add(oThumb);
				}
				Controls.Remove(m_oLoading);
				if (OnAllPicturesLoaded != null)
				{
					OnAllPicturesLoaded(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>Clears the selection of every thumbnail.</summary>
		public void UnSelectAll(bool notify)
		{
			foreach (Control oThumb in Controls)
			{
				oThumb.BackColor = Color.Transparent;
			}
			if (notify)
			{
				Invalidate();
			}
		}

		private void Thumb_Click(object sender, EventArgs e)
		{
			UnSelectAll(false);
			((Control)sender).BackColor = AppBackSelectionColor;
		}

		private void ClearThumbnails()
		{
			while (Controls.Count > 0)
			{
				Control oThumb = Controls[0];
				Controls.RemoveAt(0);
				if (oThumb is PictureBox && ((PictureBox)oThumb).Image != null)
				{
					System.Drawing.Image oImage = ((PictureBox)oThumb).Image;
					((PictureBox)oThumb).Image = null;
					oImage.Dispose();
					oThumb.Dispose();
				}
			}
		}

		private System.Drawing.Image LoadThumbnail(string path)
		{
			try
			{
				using (FileStream oStream = File.OpenRead(path))
				using (System.Drawing.Image oImage = System.Drawing.Image.FromStream(oStream))
				{
					return new Bitmap(oImage, ThumbWidth, Math.Max(1, ThumbWidth * oImage.Height / oImage.Width));
				}
			}
			catch
			{
				return null;
			}
		}
	}
}
