using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.OrderModel;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;

namespace fenvavik.iDeskPrintProduct
{
	/// <summary>
	/// Screen where the customer chooses the print size for the chosen pictures, and whether the
	/// pictures are printed with a margin (BESTFIT) or fill the paper (FILL).
	/// </summary>
	public class iDeskPrintProductController : UserControl
	{
		public event EventHandler ButtonRight1;
		public event EventHandler ButtonRight2;

		private iDeskPrintProductLocalization m_oLocales;
		private Hashtable m_oPrices = new Hashtable();
		private Order m_oOrder;
		private ProductAdjust[] m_aAdjust = new ProductAdjust[0];
		private Label m_oTitle = new Label();
		private Label m_oInfo = new Label();
		private Label m_oProductsTitle = new Label();
		private ListBox m_oProducts = new ListBox();
		private GroupBox m_oMargin = new GroupBox();
		private RadioButton m_oNoMargin = new RadioButton();
		private RadioButton m_oWithMargin = new RadioButton();
		private Button m_oAccept = new Button();
		private Button m_oCancel = new Button();
		private Label m_oRights = new Label();

		/// <summary>
		/// Builds the screen with its texts; the images folder and the appearance are not used.
		/// </summary>
		public iDeskPrintProductController(string imagesFolder, iDeskPrintProductLocalization locale, iDeskPrintProductAppearance appearance)
		{
			m_oTitle.SetBounds(20, 10, 600, 30);
			m_oTitle.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
			m_oInfo.SetBounds(20, 45, 600, 30);
			m_oProductsTitle.SetBounds(20, 80, 400, 20);
			m_oProducts.SetBounds(20, 100, 400, 300);
			m_oMargin.SetBounds(440, 100, 200, 90);
			m_oNoMargin.SetBounds(10, 20, 180, 24);
			m_oWithMargin.SetBounds(10, 50, 180, 24);
			m_oNoMargin.Checked = true;
			m_oMargin.Controls.Add(m_oNoMargin);
			m_oMargin.Controls.Add(m_oWithMargin);
			m_oAccept.SetBounds(660, 100, 140, 40);
			m_oCancel.SetBounds(660, 150, 140, 40);
			m_oRights.Dock = DockStyle.Bottom;
			m_oProducts.SelectedIndexChanged += new EventHandler(Products_SelectedIndexChanged);
			m_oAccept.Click += new EventHandler(Accept_Click);
			m_oCancel.Click += new EventHandler(Cancel_Click);
			Controls.AddRange(new Control[] { m_oTitle, m_oInfo, m_oProductsTitle, m_oProducts, m_oMargin, m_oAccept, m_oCancel, m_oRights });
			Locales = locale;
			UnselectAll();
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
				m_oProducts.Items.Clear();
				foreach (Print oPrint in aPrints)
					m_oProducts.Items.Add(new PrintItem(oPrint, PaperName(oPrint.PaperSurface), (Price[])m_oPrices[oPrint.CodigoProducto]));
			}
		}

		public Order Order
		{
			set { m_oOrder = value; }
		}

		/// <summary>
		/// The adjusts offered. The print screen is given the same list and takes its first entry
		/// as the adjust of new prints, so the one chosen here is moved to the front.
		/// </summary>
		public ProductAdjust[] Adjust
		{
			set { m_aAdjust = value; }
		}

		public Print SelectedProduct
		{
			get
			{
				PrintItem oItem = m_oProducts.SelectedItem as PrintItem;
				return oItem == null ? null : oItem.Print;
			}
		}

		public iDeskPrintProductLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				m_oTitle.Text = value.LocaleSelectProduct;
				m_oInfo.Text = value.LocaleUserInfo_Default;
				m_oProductsTitle.Text = value.LocaleProducts;
				m_oMargin.Text = value.LocalePrintMargin;
				m_oNoMargin.Text = value.LocalePaperNoMargin;
				m_oWithMargin.Text = value.LocalePaperMargin;
				m_oAccept.Text = value.LocaleButtonRight1;
				m_oCancel.Text = value.LocaleButtonRight2;
				m_oRights.Text = value.LocaleFenvavikRights;
			}
		}

		/// <summary>
		/// Leaves no size chosen (and "accept" disabled).
		/// </summary>
		public void UnselectAll()
		{
			m_oProducts.ClearSelected();
			m_oAccept.Enabled = false;
		}

		/// <summary>
		/// The name of a paper surface (2..15), or the "other" text.
		/// </summary>
		private string PaperName(int surface)
		{
			string[] aNames = new string[] { m_oLocales.LocalePaperMate, m_oLocales.LocalePaperSemimate, m_oLocales.LocalePaperBrillo,
				m_oLocales.LocalePaperSmoothluster, m_oLocales.LocalePaperUltrasmoothhiluster, m_oLocales.LocalePaperFinegrainedluster,
				m_oLocales.LocalePaperSeda, m_oLocales.LocalePaperLuster, m_oLocales.LocalePaperDeepmate, m_oLocales.LocalePaperHighgloss,
				m_oLocales.LocalePaperMateseda, m_oLocales.LocalePaperMetalico, m_oLocales.LocalePaperDuratrans, m_oLocales.LocalePaperSinplastificar };
			return surface >= 2 && surface <= 15 ? aNames[surface - 2] : m_oLocales.LocalePaperOtro;
		}

		private void Products_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_oAccept.Enabled = SelectedProduct != null;
		}

		private void Accept_Click(object sender, EventArgs e)
		{
			string sAdjust = m_oWithMargin.Checked ? "BESTFIT" : "FILL";
			for (int i = 1; i < m_aAdjust.Length; i++)
			{
				if (m_aAdjust[i].Adjust == sAdjust)
				{
					ProductAdjust oFirst = m_aAdjust[0];
					m_aAdjust[0] = m_aAdjust[i];
					m_aAdjust[i] = oFirst;
				}
			}
			if (ButtonRight1 != null)
				ButtonRight1(this, e);
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			if (ButtonRight2 != null)
				ButtonRight2(this, e);
		}

		/// <summary>
		/// A size in the list: its name, its paper and the price of the first tier.
		/// </summary>
		private class PrintItem
		{
			public Print Print;
			private string m_sText;

			public PrintItem(Print print, string paper, Price[] prices)
			{
				Print = print;
				m_sText = String.Format("{0}  {1}", print.ProductName, paper);
				if (prices != null && prices.Length > 0)
					m_sText = String.Format("{0}  {1}  ({2})", print.ProductName, paper, prices[0].PriceValue);
			}

			public override string ToString()
			{
				return m_sText;
			}
		}
	}
}
