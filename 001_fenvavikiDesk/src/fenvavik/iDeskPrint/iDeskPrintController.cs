using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.OrderModel;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.ProfessionalAlbumModel;

namespace fenvavik.iDeskPrint
{
	/// <summary>
	/// Progress (0 to 100) of the preparation of the pictures shown by the print screen.
	/// </summary>
	public delegate void OnSetImageProgress(int percent);

	/// <summary>
	/// Print console: each chosen picture with its size, paper, adjust and copies. Every change is
	/// written at once into the order as jobs (one per size and adjust) and frames (one per
	/// picture), priced with the product's price tiers; the pictures too small for their size
	/// are marked.
	/// </summary>
	public class iDeskPrintController : UserControl
	{
		public event EventHandler ButtonRight1;
		public event EventHandler ButtonRight2;
		public event OnSetImageProgress SetImageProgress;

		private iDeskPrintLocalization m_oLocales;
		private iDeskMessageBoxController m_oMessageBox;
		private Hashtable m_oPrices = new Hashtable();
		private Hashtable m_oImages = new Hashtable();
		private ProductAdjust[] m_aAdjust = new ProductAdjust[0];
		private Order m_oOrder;
		private Job[] m_aBaseJobs = new Job[0];
		private Frame[] m_aBaseFrames = new Frame[0];
		private Print m_oPrint;
		private ArrayList m_oLines = new ArrayList();

		private Label m_oTitle = new Label();
		private ListView m_oList = new ListView();
		private ImageList m_oThumbs = new ImageList();
		private ComboBox m_oSize = new ComboBox();
		private ComboBox m_oAdjust = new ComboBox();
		private NumericUpDown m_oCopies = new NumericUpDown();
		private Button m_oModify = new Button();
		private Button m_oAdd = new Button();
		private Button m_oDelete = new Button();
		private Button m_oSelectAll = new Button();
		private Label m_oQuality = new Label();
		private Label m_oTotals = new Label();
		private Button m_oAccept = new Button();
		private Button m_oCancel = new Button();
		private Label m_oRights = new Label();

		/// <summary>
		/// Builds the screen with its texts and the message box it asks with; the images folder
		/// and the appearance are not used.
		/// </summary>
		public iDeskPrintController(string imagesFolder, iDeskPrintAppearance appearance, iDeskPrintLocalization locale, iDeskMessageBoxController messageBox)
		{
			m_oMessageBox = messageBox;
			m_oTitle.SetBounds(20, 10, 600, 30);
			m_oTitle.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
			m_oThumbs.ImageSize = new Size(48, 48);
			m_oList.SetBounds(20, 45, 640, 420);
			m_oList.View = View.Details;
			m_oList.FullRowSelect = true;
			m_oList.HideSelection = false;
			m_oList.SmallImageList = m_oThumbs;
			int[] aWidths = new int[] { 170, 120, 100, 90, 50, 80, 30 };
			foreach (int iWidth in aWidths)
				m_oList.Columns.Add("", iWidth);
			m_oSize.SetBounds(680, 45, 200, 24);
			m_oAdjust.SetBounds(680, 75, 200, 24);
			m_oSize.DropDownStyle = m_oAdjust.DropDownStyle = ComboBoxStyle.DropDownList;
			m_oCopies.SetBounds(680, 105, 80, 24);
			m_oCopies.Minimum = 1;
			m_oCopies.Maximum = 999;
			m_oModify.SetBounds(680, 140, 200, 30);
			m_oAdd.SetBounds(680, 175, 200, 30);
			m_oDelete.SetBounds(680, 210, 200, 30);
			m_oSelectAll.SetBounds(680, 245, 200, 30);
			m_oQuality.SetBounds(20, 470, 640, 24);
			m_oQuality.ForeColor = Color.DarkRed;
			m_oTotals.SetBounds(20, 495, 640, 24);
			m_oAccept.SetBounds(680, 420, 200, 40);
			m_oCancel.SetBounds(680, 470, 200, 40);
			m_oRights.Dock = DockStyle.Bottom;
			m_oModify.Click += new EventHandler(Modify_Click);
			m_oAdd.Click += new EventHandler(Add_Click);
			m_oDelete.Click += new EventHandler(Delete_Click);
			m_oSelectAll.Click += new EventHandler(SelectAll_Click);
			m_oAccept.Click += new EventHandler(Accept_Click);
			m_oCancel.Click += new EventHandler(Cancel_Click);
			Controls.AddRange(new Control[] { m_oTitle, m_oList, m_oSize, m_oAdjust, m_oCopies, m_oModify, m_oAdd, m_oDelete,
				m_oSelectAll, m_oQuality, m_oTotals, m_oAccept, m_oCancel, m_oRights });
			Localization = locale;
			Visible = false;
		}

		public Control Control
		{
			get { return this; }
		}

		public Hashtable Prices
		{
			set { m_oPrices = value; }
		}

		public Hashtable Prints
		{
			set
			{
				Print[] aPrints = new Print[value.Count];
				foreach (Print oPrint in value.Values)
					aPrints[oPrint.Orden] = oPrint;
				m_oSize.Items.Clear();
				foreach (Print oPrint in aPrints)
					m_oSize.Items.Add(new Item(oPrint, oPrint.ProductName));
			}
		}

		public ProductAdjust[] Adjust
		{
			set
			{
				m_aAdjust = value;
				m_oAdjust.Items.Clear();
				foreach (ProductAdjust oAdjust in value)
					m_oAdjust.Items.Add(new Item(oAdjust.Adjust, AdjustName(oAdjust.Adjust)));
			}
		}

		/// <summary>
		/// The order the prints go into. Its jobs and frames at this moment are kept; the
		/// console's own jobs and frames are written after them.
		/// </summary>
		public Order Order
		{
			get { return m_oOrder; }
			set
			{
				m_oOrder = value;
				m_oLines.Clear();
				m_aBaseJobs = value.JobList == null ? new Job[0] : value.JobList;
				m_aBaseFrames = value.FrameList == null ? new Frame[0] : value.FrameList;
				FillList();
			}
		}

		public Hashtable Images
		{
			set
			{
				m_oImages = value;
				m_oThumbs.Images.Clear();
				ArrayList aKeys = SortedKeys();
				for (int i = 0; i < aKeys.Count; i++)
				{
					ImageDisplayInfo oImage = (ImageDisplayInfo)value[aKeys[i]];
					if (oImage.Bitmap != null)
						m_oThumbs.Images.Add(oImage.Id.ToString(), oImage.Bitmap);
					if (SetImageProgress != null)
						SetImageProgress((i + 1) * 100 / aKeys.Count);
				}
			}
		}

		/// <summary>
		/// The size chosen on the print size screen: each picture not yet in the list gets one
		/// copy of it, with the first adjust.
		/// </summary>
		public Print myPrint
		{
			set
			{
				m_oPrint = value;
				foreach (Item oItem in m_oSize.Items)
					if (oItem.Value == value)
						m_oSize.SelectedItem = oItem;
				foreach (Item oItem in m_oAdjust.Items)
					if ((string)oItem.Value == m_aAdjust[0].Adjust)
						m_oAdjust.SelectedItem = oItem;
				m_oCopies.Value = 1;
				foreach (object oKey in SortedKeys())
				{
					ImageDisplayInfo oImage = (ImageDisplayInfo)m_oImages[oKey];
					bool bListed = false;
					foreach (PrintLine oLine in m_oLines)
						bListed = bListed || oLine.Image == oImage;
					if (!bListed)
						m_oLines.Add(new PrintLine(oImage, value, m_aAdjust.Length > 0 ? m_aAdjust[0].Adjust : "FILL", 1));
				}
				Changed();
			}
		}

		/// <summary>
		/// First price tier (fewest copies) of the product of the order's last job from this
		/// console, or of the chosen size when there is none; null without tiers.
		/// </summary>
		public Price getPrimerTramo
		{
			get
			{
				Print oPrint = m_oPrint;
				string sCode = oPrint == null ? null : oPrint.CodigoProducto;
				if (m_oOrder != null && m_oOrder.JobList != null && m_oOrder.JobList.Length > m_aBaseJobs.Length)
					sCode = m_oOrder.JobList[m_oOrder.JobList.Length - 1].LocalProductCode;
				return sCode == null ? null : FirstTier((Price[])m_oPrices[sCode]);
			}
		}

		public iDeskPrintLocalization Localization
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				m_oTitle.Text = value.LocaleTitle;
				string[] aHeaders = new string[] { value.LocaleSelect, value.LocaleTamaño, value.LocalePaper, value.LocaleAjuste, value.LocaleCopias, value.LocalePrecio, "" };
				for (int i = 0; i < aHeaders.Length; i++)
					m_oList.Columns[i].Text = aHeaders[i];
				m_oModify.Text = value.LocaleModifyChart;
				m_oAdd.Text = value.LocaleAddCopies;
				m_oDelete.Text = value.LocaleDeleteCopies;
				m_oSelectAll.Text = value.LocaleSelectAll;
				m_oAccept.Text = value.LocaleButtonRight1;
				m_oCancel.Text = value.LocaleButtonRight2;
				m_oRights.Text = value.LocaleFenvavikRights;
				foreach (Item oItem in m_oAdjust.Items)
					oItem.Text = AdjustName((string)oItem.Value);
				FillList();
			}
		}

		/// <summary>
		/// Empties the console: its pictures and copies go, and the order keeps only the jobs
		/// and frames it had before.
		/// </summary>
		public void ClearImages()
		{
			m_oLines.Clear();
			m_oImages = new Hashtable();
			m_oThumbs.Images.Clear();
			Changed();
		}

		#region Order

		/// <summary>
		/// Writes the lines into the order after its earlier jobs and frames, prices the jobs and
		/// sets the order's total, then shows the list again.
		/// </summary>
		private void Changed()
		{
			if (m_oOrder != null)
			{
				ArrayList aJobs = new ArrayList(m_aBaseJobs);
				ArrayList aFrames = new ArrayList(m_aBaseFrames);
				Hashtable oFrames = new Hashtable();
				Hashtable oJobs = new Hashtable();
				Hashtable oCopies = new Hashtable();
				foreach (PrintLine oLine in m_oLines)
				{
					Frame oFrame = (Frame)oFrames[oLine.Image];
					if (oFrame == null)
					{
						oFrame = new Frame();
						oFrame.FrameID = aFrames.Count + 1;
						oFrame.OrderID = m_oOrder.OrderID;
						oFrame.ImageID = oLine.Image.Name;
						aFrames.Add(oFrame);
						oFrames[oLine.Image] = oFrame;
					}
					string sKey = oLine.Print.CodigoProducto + "|" + oLine.Adjust;
					Job oJob = (Job)oJobs[sKey];
					if (oJob == null)
					{
						oJob = new Job();
						oJob.JobID = aJobs.Count + 1;
						oJob.OrderID = m_oOrder.OrderID;
						oJob.LocalProductCode = oLine.Print.CodigoProducto;
						oJob.ProductName = oLine.Print.ProductName;
						oJob.PrintWidth = oLine.Print.PrintWidth;
						oJob.PrintHeight = oLine.Print.PrintHeight;
						oJob.PrintAdjust = oLine.Adjust;
						aJobs.Add(oJob);
						oJobs[sKey] = oJob;
						oCopies[oJob] = new ArrayList();
					}
					FramesJob oFramesJob = new FramesJob();
					oFramesJob.FrameInternalID = oFrame.FrameID;
					oFramesJob.Copies = oLine.Copies;
					((ArrayList)oCopies[oJob]).Add(oFramesJob);
					oJob.PrintsRequested += oLine.Copies;
					oLine.Job = oJob;
				}
				m_oOrder.OrderPriceAmount = 0;
				foreach (Job oJob in aJobs)
				{
					if (oCopies.ContainsKey(oJob))
					{
						oJob.FramesJobList = (FramesJob[])((ArrayList)oCopies[oJob]).ToArray(typeof(FramesJob));
						SetPrice(oJob, (Price[])m_oPrices[oJob.LocalProductCode]);
					}
					m_oOrder.OrderPriceAmount += oJob.JobPrice;
				}
				m_oOrder.JobList = (Job[])aJobs.ToArray(typeof(Job));
				m_oOrder.NumberOfJobs = aJobs.Count;
				m_oOrder.FrameList = (Frame[])aFrames.ToArray(typeof(Frame));
			}
			FillList();
		}

		/// <summary>
		/// Prices a job from the tier its copies fall in: per copy (UNIT), for the whole job (JOB),
		/// or, for mandatory tiers (TRAMOS), per started block of the first tier's size.
		/// </summary>
		private static void SetPrice(Job job, Price[] prices)
		{
			Price oFirst = FirstTier(prices);
			job.JobPrice = 0;
			if (oFirst != null)
			{
				Price oTier = oFirst;
				foreach (Price oPrice in prices)
					if (oPrice.PriceFrom <= job.PrintsRequested && oPrice.PriceFrom >= oTier.PriceFrom)
						oTier = oPrice;
				if (oFirst.BillingMode == enumBilling.TRAMOS)
					job.JobPrice = Math.Ceiling((double)job.PrintsRequested / oFirst.PriceTo) * oFirst.PriceNumericalValue;
				else if (oTier.BillingMode == enumBilling.JOB)
					job.JobPrice = oTier.PriceNumericalValue;
				else
					job.JobPrice = job.PrintsRequested * oTier.PriceNumericalValue;
			}
			job.JobPrice = Math.Round(job.JobPrice, 2);
			job.UnitPrice = job.PrintsRequested == 0 ? 0 : job.JobPrice / job.PrintsRequested;
		}

		private static Price FirstTier(Price[] prices)
		{
			Price oFirst = null;
			if (prices != null)
				foreach (Price oPrice in prices)
					if (oFirst == null || oPrice.PriceFrom < oFirst.PriceFrom)
						oFirst = oPrice;
			return oFirst;
		}

		/// <summary>
		/// True when the picture gives fewer dots per inch on the print than the size asks.
		/// </summary>
		private static bool LowQuality(PrintLine line)
		{
			double dLong = Math.Max(line.Print.PrintWidth, line.Print.PrintHeight) / 25.4;
			double dShort = Math.Min(line.Print.PrintWidth, line.Print.PrintHeight) / 25.4;
			if (dShort <= 0)
				return false;
			double dDpi = Math.Min(Math.Max(line.Image.Width, line.Image.Height) / dLong, Math.Min(line.Image.Width, line.Image.Height) / dShort);
			return dDpi < line.Print.MinDPI;
		}

		#endregion

		#region View

		private void FillList()
		{
			m_oList.Items.Clear();
			Hashtable oPictures = new Hashtable();
			int iCopies = 0, iLow = 0;
			double dTotal = 0;
			foreach (PrintLine oLine in m_oLines)
			{
				bool bLow = LowQuality(oLine);
				double dPrice = oLine.Job == null ? 0 : oLine.Copies * oLine.Job.UnitPrice;
				ListViewItem oItem = new ListViewItem(oLine.Image.OriginalName, oLine.Image.Id.ToString());
				oItem.SubItems.Add(oLine.Print.ProductName);
				oItem.SubItems.Add(Convert.ToString(m_oLocales.LocalePapers[oLine.Print.PaperSurface]));
				oItem.SubItems.Add(AdjustName(oLine.Adjust));
				oItem.SubItems.Add(oLine.Copies.ToString());
				oItem.SubItems.Add(Money(dPrice));
				oItem.SubItems.Add(bLow ? "!" : "");
				oItem.Tag = oLine;
				m_oList.Items.Add(oItem);
				oPictures[oLine.Image] = oLine;
				iCopies += oLine.Copies;
				dTotal += dPrice;
				if (bLow)
					iLow++;
			}
			if (m_oLocales == null)
				return;
			m_oQuality.Text = iLow == 0 ? m_oLocales.LocaleOKQualityAll : (iLow == m_oLines.Count ? m_oLocales.LocaleNoQualityAll : m_oLocales.LocaleNoQualitys);
			m_oTotals.Text = String.Format("{0} {1}   {2} {3}   {4} {5}", m_oLocales.LocaleTotalImages, oPictures.Count,
				m_oLocales.LocaleTotalCopies, iCopies, m_oLocales.LocaleTotalPrice, Money(dTotal));
		}

		private string Money(double value)
		{
			string sFormat = m_oLocales.LocalePriceFormat;
			if (sFormat != null && sFormat.IndexOf("{0") >= 0)
				return String.Format(sFormat, value);
			return value.ToString(sFormat == null || sFormat == "" ? "0.00" : sFormat);
		}

		private string AdjustName(string adjust)
		{
			object oName = m_oLocales == null ? null : m_oLocales.LocaleAdjusts[adjust];
			return oName == null ? adjust : (string)oName;
		}

		private ArrayList SortedKeys()
		{
			ArrayList aKeys = new ArrayList(m_oImages.Keys);
			aKeys.Sort();
			return aKeys;
		}

		/// <summary>
		/// The chosen lines; when none, says so and answers an empty list.
		/// </summary>
		private ArrayList SelectedLines()
		{
			ArrayList aLines = new ArrayList();
			foreach (ListViewItem oItem in m_oList.SelectedItems)
				aLines.Add(oItem.Tag);
			if (aLines.Count == 0)
				m_oMessageBox.ShowMessage(FindForm(), m_oLocales.LocaleNoSelectedAnyImage, MessageType.Warning, m_oLocales.LocaleAceptar);
			return aLines;
		}

		#endregion

		#region Buttons

		private void Modify_Click(object sender, EventArgs e)
		{
			foreach (PrintLine oLine in SelectedLines())
			{
				oLine.Print = (Print)((Item)m_oSize.SelectedItem).Value;
				oLine.Adjust = (string)((Item)m_oAdjust.SelectedItem).Value;
				oLine.Copies = (int)m_oCopies.Value;
			}
			Changed();
		}

		private void Add_Click(object sender, EventArgs e)
		{
			foreach (PrintLine oLine in SelectedLines())
				m_oLines.Add(new PrintLine(oLine.Image, (Print)((Item)m_oSize.SelectedItem).Value, (string)((Item)m_oAdjust.SelectedItem).Value, (int)m_oCopies.Value));
			Changed();
		}

		private void Delete_Click(object sender, EventArgs e)
		{
			ArrayList aLines = SelectedLines();
			if (aLines.Count == 0 || DialogResult.OK != m_oMessageBox.ShowMessage(FindForm(), m_oLocales.LocaleDeleteSelectedImage, MessageType.DIALOG, m_oLocales.LocaleYes, m_oLocales.LocaleNon))
				return;
			foreach (PrintLine oLine in aLines)
				m_oLines.Remove(oLine);
			Changed();
		}

		private void SelectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem oItem in m_oList.Items)
				oItem.Selected = true;
		}

		private void Accept_Click(object sender, EventArgs e)
		{
			if (m_oLines.Count == 0)
			{
				m_oMessageBox.ShowMessage(FindForm(), m_oLocales.LocaleNoQuantity, MessageType.Warning, m_oLocales.LocaleAceptar);
				return;
			}
			if (ButtonRight1 != null)
				ButtonRight1(this, e);
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			if (ButtonRight2 != null)
				ButtonRight2(this, e);
		}

		#endregion

		/// <summary>
		/// Copies of one picture at one size and adjust.
		/// </summary>
		private class PrintLine
		{
			public ImageDisplayInfo Image;
			public Print Print;
			public string Adjust;
			public int Copies;
			public Job Job;

			public PrintLine(ImageDisplayInfo image, Print print, string adjust, int copies)
			{
				Image = image;
				Print = print;
				Adjust = adjust;
				Copies = copies;
			}
		}

		/// <summary>
		/// An entry of a list: a value and the text shown.
		/// </summary>
		private class Item
		{
			public object Value;
			public string Text;

			public Item(object value, string text)
			{
				Value = value;
				Text = text;
			}

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
