using System;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.utils.Image;

namespace fenvavik.utils
{
	/// <summary>
	/// A strip of thumbnails of picture files. The thumbnails are made one at a time while the
	/// program waits for input; OnAllPicturesLoaded tells when all are made.
	/// </summary>
	public class SelectPicturesViewControl : FlowLayoutPanel
	{
		public event EventHandler OnAllPicturesLoaded;

		public SelectPicturesSelectionMode SelectionMode = SelectPicturesSelectionMode.ALL;
		public ImageProcessing ImProc;
		public string PathCodecs;
		public Color AppBackSelectionColor = Color.RoyalBlue;
		public Color AppInfoTextColor = Color.Black;
		public Color AppLineSelectionColor = Color.Black;
		public Color AppNoPictureTextColor = Color.Black;
		public Color AppNormalPictureLineColor = Color.Gray;
		public Color AppSelectedBackColor1 = Color.White;
		public Color AppSelectedBackTextColor = Color.White;
		public Color AppSelectedLineColor = Color.DarkGray;
		public Color BackColor2 = Color.Gray;
		public string LocaleCargando = "";
		public int ThumbWidth = 128;

		private string[] m_aPaths = new string[0];
		private Bitmap[] m_aThumbs = new Bitmap[0];
		private bool[] m_aSelected = new bool[0];
		private Timer m_oTimer;
		private int m_iNext;

		/// <summary>
		/// An empty strip.
		/// </summary>
		public SelectPicturesViewControl()
		{
			AutoScroll = true;
			m_oTimer = new Timer();
			m_oTimer.Interval = 1;
			m_oTimer.Tick += new EventHandler(Timer_Tick);
		}

		public string[] Paths
		{
			get { return m_aPaths; }
			set
			{
				StopLoading();
				Controls.Clear();
				m_aPaths = value == null ? new string[0] : value;
				m_aThumbs = new Bitmap[m_aPaths.Length];
				m_aSelected = new bool[m_aPaths.Length];
				for (int i = 0; i < m_aPaths.Length; i++)
				{
					PictureBox oBox = new PictureBox();
					oBox.Size = new Size(ThumbWidth + 8, ThumbWidth + 8);
					oBox.Padding = new Padding(4);
					oBox.SizeMode = PictureBoxSizeMode.Zoom;
					oBox.BackColor = BackColor2;
					oBox.Tag = i;
					oBox.Click += new EventHandler(Box_Click);
					oBox.Paint += new PaintEventHandler(Box_Paint);
					Controls.Add(oBox);
				}
				m_iNext = 0;
				m_oTimer.Start();
			}
		}

		/// <summary>
		/// The thumbnail of picture i, made now if it is not yet; null when the file can't be read.
		/// </summary>
		public Bitmap GetThumbnail(int i)
		{
			if (m_aThumbs[i] == null)
			{
				try
				{
					using (Bitmap oBitmap = ImProc.LoadImageAsBitmap(m_aPaths[i]))
					{
						double f = Math.Min(1.0, (double)ThumbWidth / Math.Max(oBitmap.Width, oBitmap.Height));
						m_aThumbs[i] = new Bitmap(oBitmap, Math.Max(1, (int)(oBitmap.Width * f)), Math.Max(1, (int)(oBitmap.Height * f)));
					}
					((PictureBox)Controls[i]).Image = m_aThumbs[i];
				}
				catch (Exception)
				{
				}
			}
			return m_aThumbs[i];
		}

		/// <summary>
		/// Whether picture i is chosen.
		/// </summary>
		public bool IsSelected(int i)
		{
			return m_aSelected[i];
		}

		/// <summary>
		/// Chooses or leaves picture i; in SPSM_ORDERPOS_SELECT choosing one leaves the others.
		/// </summary>
		public void SetSelected(int i, bool selected)
		{
			if (selected && SelectionMode == SelectPicturesSelectionMode.SPSM_ORDERPOS_SELECT)
				UnSelectAll(false);
			m_aSelected[i] = selected;
			Controls[i].BackColor = selected ? AppBackSelectionColor : BackColor2;
		}

		/// <summary>
		/// Chooses every picture.
		/// </summary>
		public void SelectAll()
		{
			for (int i = 0; i < m_aPaths.Length; i++)
				SetSelected(i, true);
		}

		/// <summary>
		/// Leaves every picture; notify is kept for callers.
		/// </summary>
		public void UnSelectAll(bool notify)
		{
			for (int i = 0; i < m_aPaths.Length; i++)
				SetSelected(i, false);
		}

		/// <summary>
		/// Stops making thumbnails.
		/// </summary>
		public void StopLoading()
		{
			m_oTimer.Stop();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			if (m_iNext < m_aPaths.Length)
			{
				GetThumbnail(m_iNext);
				m_iNext++;
				return;
			}
			m_oTimer.Stop();
			if (OnAllPicturesLoaded != null)
				OnAllPicturesLoaded(this, EventArgs.Empty);
		}

		private void Box_Click(object sender, EventArgs e)
		{
			int i = (int)((Control)sender).Tag;
			if (SelectionMode != SelectPicturesSelectionMode.SPSM_CAPTURE)
				SetSelected(i, SelectionMode == SelectPicturesSelectionMode.ALL ? !m_aSelected[i] : true);
		}

		private void Box_Paint(object sender, PaintEventArgs e)
		{
			if (((PictureBox)sender).Image == null)
			{
				using (Brush oBrush = new SolidBrush(AppNoPictureTextColor))
					e.Graphics.DrawString(LocaleCargando, Font, oBrush, 4, 4);
			}
		}
	}
}
