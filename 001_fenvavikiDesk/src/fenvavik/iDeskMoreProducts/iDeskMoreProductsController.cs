/*
 * Order summary screen as a UserControl: a three-column list of the order's jobs (copies, product
 * name, price) with a total line, and two buttons that raise AddMoreClick and FinishClick. The
 * list is rebuilt from the order each time Order or Locales is set, and nothing is kept between
 * fills, so jobs changed later show only after Order is set again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.OrderModel;

namespace fenvavik.iDeskMoreProducts
{
	/// <summary>
	/// Screen shown after each product: the order's products with their quantities and prices,
	/// and the choice to add another product or to finish the order.
	/// </summary>
	public class iDeskMoreProductsController : UserControl
	{
		public event EventHandler AddMoreClick;
		public event EventHandler FinishClick;

		private iDeskMoreProductsLocalization m_oLocales;
		private Order m_oOrder;
		private Label m_oTitle = new Label();
		private Label m_oInfo = new Label();
		private Label m_oListTitle = new Label();
		private ListView m_oList = new ListView();
		private Label m_oTotal = new Label();
		private Button m_oAddMore = new Button();
		private Button m_oFinish = new Button();
		private Label m_oRights = new Label();

		/// <summary>
		/// Builds the screen with its texts; the icons folder and the appearance are not used.
		/// </summary>
		public iDeskMoreProductsController(string iconPath, iDeskMoreProductsLocalization locale, iDeskMoreProductsAppearance appearance)
		{
			m_oTitle.SetBounds(20, 10, 600, 30);
			m_oTitle.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
			m_oInfo.SetBounds(20, 45, 600, 30);
			m_oListTitle.SetBounds(20, 80, 600, 20);
			m_oList.SetBounds(20, 100, 600, 300);
			m_oList.View = View.Details;
			m_oList.FullRowSelect = true;
			m_oList.Columns.Add("", 80);
			m_oList.Columns.Add("", 380);
			m_oList.Columns.Add("", 120, HorizontalAlignment.Right);
			m_oTotal.SetBounds(20, 405, 600, 24);
			m_oTotal.TextAlign = ContentAlignment.MiddleRight;
			m_oAddMore.SetBounds(640, 100, 200, 60);
			m_oFinish.SetBounds(640, 170, 200, 60);
			m_oRights.Dock = DockStyle.Bottom;
			m_oAddMore.Click += new EventHandler(AddMore_Click);
			m_oFinish.Click += new EventHandler(Finish_Click);
			Controls.AddRange(new Control[] { m_oTitle, m_oInfo, m_oListTitle, m_oList, m_oTotal, m_oAddMore, m_oFinish, m_oRights });
			// Runs before any order exists, so FillList shows an empty list and a zero total;
			// FillList needs the texts, as it reads ProductListTotal.
			Locales = locale;
			Visible = false;
		}

		public Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Write-only; hides or shows just the add button, while the finish button stays.
		/// </summary>
		public bool VisibleAddMore
		{
			set { m_oAddMore.Visible = value; }
		}

		public Order Order
		{
			set
			{
				m_oOrder = value;
				FillList();
			}
		}

		public iDeskMoreProductsLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				m_oTitle.Text = value.FormTitle;
				m_oInfo.Text = value.DefaultInfo;
				m_oListTitle.Text = value.ProductListTitle;
				m_oList.Columns[0].Text = value.ProductListQuantity;
				m_oList.Columns[1].Text = value.ProductListDescription;
				m_oList.Columns[2].Text = value.ProductListSubtotal;
				// Each button shows its title and, on a second line, its explanation.
				m_oAddMore.Text = String.Format("{0}\n{1}", value.AddProductTitle, value.Info_AddProduct);
				m_oFinish.Text = String.Format("{0}\n{1}", value.EndOrderTitle, value.Info_EndOrder);
				m_oRights.Text = value.FenvavikRight;
				// Refills so the total line takes the new ProductListTotal text.
				FillList();
			}
		}

		/// <summary>
		/// Lists each job of the order (copies, name, price) and the sum of their prices.
		/// </summary>
		private void FillList()
		{
			m_oList.Items.Clear();
			double dTotal = 0;
			// A null order or job list gives an empty list and a total of 0.00.
			if (m_oOrder != null && m_oOrder.JobList != null)
			{
				foreach (Job oJob in m_oOrder.JobList)
				{
					ListViewItem oItem = new ListViewItem(oJob.PrintsRequested.ToString());
					oItem.SubItems.Add(oJob.ProductName);
					// JobPrice is the whole job's price, so it is shown and summed as is, not
					// multiplied by the copies.
					oItem.SubItems.Add(oJob.JobPrice.ToString("0.00"));
					m_oList.Items.Add(oItem);
					dTotal += oJob.JobPrice;
				}
			}
			// Example: jobs of 10.00 and 2.50 with ProductListTotal "Total" give "Total 12.50";
			// the decimal sign follows the current culture.
			m_oTotal.Text = String.Format("{0} {1}", m_oLocales.ProductListTotal, dTotal.ToString("0.00"));
		}

		private void AddMore_Click(object sender, EventArgs e)
		{
			if (AddMoreClick != null)
				AddMoreClick(this, e);
		}

		private void Finish_Click(object sender, EventArgs e)
		{
			if (FinishClick != null)
				FinishClick(this, e);
		}
	}
}
