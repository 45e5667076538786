/*
 * Shows a finished order as a hidden WinForms panel with fixed-position labels, a four-column
 * product list and three buttons. The Locales and Order setters both end in ShowOrder, which
 * rebuilds the list and, when there is an order, the order texts, so either setter may be assigned
 * again at any time. Locales is assigned in the constructor, so ShowOrder never runs without
 * texts. Button clicks are passed on as the ButtonRight events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.OrderModel;

namespace fenvavik.iDeskSummary
{
	/// <summary>
	/// Order summary: number, customer, delivery and payment, and the products with their
	/// prices and the order's total in the money pattern; finish, back and print buttons.
	/// </summary>
	public class iDeskSummaryControler : UserControl
	{
		/// <summary>
		/// ButtonRight1 is raised by the finish button, ButtonRight2 by back and ButtonRight3 by
		/// print; the sender is this control, not the button.
		/// </summary>
		public event EventHandler ButtonRight1;
		public event EventHandler ButtonRight2;
		public event EventHandler ButtonRight3;

		private iDeskSummaryLocalization m_oLocales;
		/// <summary>
		/// Null until Order is set; ShowOrder then only clears the product list.
		/// </summary>
		private Order m_oOrder;
		private Label m_oNumber = new Label();
		private Label m_oProject = new Label();
		private Label m_oInfo = new Label();
		private Label m_oData = new Label();
		private Label m_oProductsTitle = new Label();
		private ListView m_oList = new ListView();
		private Label m_oTotal = new Label();
		private Button m_oFinish = new Button();
		private Button m_oBack = new Button();
		private Button m_oPrint = new Button();
		private Label m_oRights = new Label();

		/// <summary>
		/// Builds the screen with its texts; the images folder and the appearance are not used.
		/// </summary>
		public iDeskSummaryControler(string imagesFolder, iDeskSummaryLocalization locale, iDeskSummaryAppearance appearance)
		{
			// Fixed pixel layout: info panel at x 10 to 230, order column at x 240 and 560 wide,
			// buttons at x 820 and 140 wide, so the content reaches x 960.
			m_oInfo.SetBounds(10, 10, 220, 300);
			m_oNumber.SetBounds(240, 10, 560, 30);
			m_oNumber.Font = new Font(Font.FontFamily, 14, FontStyle.Bold);
			m_oProject.SetBounds(240, 40, 560, 24);
			m_oData.SetBounds(240, 70, 560, 200);
			m_oProductsTitle.SetBounds(240, 275, 560, 20);
			m_oList.SetBounds(240, 295, 560, 200);
			m_oList.View = View.Details;
			// The columns are name, quantity, unit price and subtotal. They must exist before
			// Locales is assigned, because its setter writes the headers of Columns[0] to [3].
			m_oList.Columns.Add("", 260);
			m_oList.Columns.Add("", 80, HorizontalAlignment.Right);
			m_oList.Columns.Add("", 100, HorizontalAlignment.Right);
			m_oList.Columns.Add("", 100, HorizontalAlignment.Right);
			m_oTotal.SetBounds(240, 500, 560, 24);
			m_oTotal.TextAlign = ContentAlignment.MiddleRight;
			m_oFinish.SetBounds(820, 10, 140, 40);
			m_oBack.SetBounds(820, 60, 140, 40);
			m_oPrint.SetBounds(820, 110, 140, 40);
			m_oRights.Dock = DockStyle.Bottom;
			m_oFinish.Click += new EventHandler(Finish_Click);
			m_oBack.Click += new EventHandler(Back_Click);
			m_oPrint.Click += new EventHandler(Print_Click);
			Controls.AddRange(new Control[] { m_oInfo, m_oNumber, m_oProject, m_oData, m_oProductsTitle, m_oList, m_oTotal, m_oFinish, m_oBack, m_oPrint, m_oRights });
			// Goes through the setter so the captions are filled; the setter reads locale's
			// fields, so locale must not be null.
			Locales = locale;
			Visible = false;
		}

		public Control Control
		{
			get { return this; }
		}

		public bool ProjectPanelVisible
		{
			set { m_oProject.Visible = value; }
		}

		public bool PrintButtonVisible
		{
			set { m_oPrint.Visible = value; }
		}

		public Order Order
		{
			set
			{
				// A null order clears only the list; the number, data and total labels keep their
				// previous text.
				m_oOrder = value;
				ShowOrder();
			}
		}

		public iDeskSummaryLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				// Info panel: title, a blank line, then the content.
				m_oInfo.Text = String.Format("{0}\n\n{1}", value.LocaleTitleInfoPanel, value.LocaleContentInfoPanel);
				m_oProductsTitle.Text = value.LocaleDetalleProductos;
				m_oList.Columns[0].Text = value.LocaleDetalleColumnsNombre;
				m_oList.Columns[1].Text = value.LocaleDetalleColumnsCantidad;
				m_oList.Columns[2].Text = value.LocaleDetalleColumnsPrecioPorUnidad;
				m_oList.Columns[3].Text = value.LocaleDetalleColumnsSubTotal;
				m_oFinish.Text = value.LocaleButtonRight1;
				m_oBack.Text = value.LocaleButtonRight2;
				m_oPrint.Text = value.LocaleButtonRight3;
				m_oRights.Text = value.LocaleFenvavikRights;
				// Redraws so the amounts follow the new money pattern and the captions inside the
				// order texts follow the new texts.
				ShowOrder();
			}
		}

		/// <summary>
		/// Fills the screen from the order. The delivery or pick-up cost, already in the order's
		/// total, is listed as a line of its own.
		/// </summary>
		private void ShowOrder()
		{
			// Clearing first keeps repeated calls from duplicating lines; the list is empty when
			// the delivery cost line is appended below.
			m_oList.Items.Clear();
			if (m_oOrder == null)
				return;
			m_oNumber.Text = String.Format("{0} {1}", m_oLocales.LocaleOrderPanelNumberText, m_oOrder.DealerOrderNumber);
			m_oProject.Text = String.Format("{0}: {1}", m_oLocales.LocaleProjectName, m_oOrder.EnvelopeName);
			// With no customer, the fields of a new Customer are printed instead.
			Customer c = m_oOrder.Customer == null ? new Customer() : m_oOrder.Customer;
			string sData = String.Format("{0}: {1} {2}, {3}, {4}\n{5}: {6} {7}\n", m_oLocales.LocaleDatosCliente, c.CustomerName, c.CustomerSurname,
				c.CustomerTelephone, c.CustomerEmail, m_oLocales.LocaleDatosFacturacion, c.CustomerCompany, c.CustomerNIF);
			// PickOrSend must be exactly "PICK" or "SEND". Any other value, or a missing pick
			// point or delivery method, adds neither delivery text nor a cost line.
			if (m_oOrder.PickOrSend == "PICK" && m_oOrder.PickPoint != null)
			{
				sData += String.Format("{0}: {1}, {2}\n", m_oLocales.LocaleDatosRecogida, m_oOrder.PickPoint.PickPointName, m_oOrder.PickPoint.PickPointAddress);
				// The cost is shown as a line of quantity 1 whose unit price and subtotal are both
				// the cost.
				AddLine(m_oLocales.LocalePickPointCost, 1, m_oOrder.PickPoint.PickPointCost);
			}
			else if (m_oOrder.PickOrSend == "SEND" && m_oOrder.DeliveryMethod != null)
			{
				sData += String.Format("{0}: {1}, {2} {3}, {4}\n{5}: {6}\n", m_oLocales.LocaleDatosDeEnvio, c.CustomerAddress, c.CustomerPostalCode,
					c.CustomerCity, c.CustomerProvince, m_oLocales.LocaleMetodoDeEnvio, m_oOrder.DeliveryMethod.DeliveryDescription);
				AddLine(m_oOrder.DeliveryMethod.DeliveryDescription, 1, m_oOrder.DeliveryMethod.DeliveryCost);
			}
			// Payment goes last; its instructions start on their own line, with no newline after
			// them.
			if (m_oOrder.PaymentMethod != null)
				sData += String.Format("{0}: {1}\n{2}", m_oLocales.LocaleDatosPago, m_oOrder.PaymentMethod.PaymentMethodDescription, m_oOrder.PaymentMethod.PaymentInstructions);
			m_oData.Text = sData;
			if (m_oOrder.JobList != null)
			{
				// Inserting jobs at 0, 1, 2… puts them ahead of the cost line in their own order:
				// with the cost line already present, jobs A and B give A, B, cost.
				int iLine = 0;
				foreach (Job oJob in m_oOrder.JobList)
					m_oList.Items.Insert(iLine++, Line(oJob.ProductName, oJob.PrintsRequested, oJob.UnitPrice, oJob.JobPrice));
			}
			// The total shown is the order's stored amount, not a sum of the listed lines.
			m_oTotal.Text = String.Format("{0} {1}", m_oLocales.LocaleTotal, Money(m_oOrder.OrderPriceAmount));
		}

		/// <summary>
		/// Appends a one-unit line whose unit price and subtotal both equal price.
		/// </summary>
		private void AddLine(string name, int quantity, double price)
		{
			m_oList.Items.Add(Line(name, quantity, price, price));
		}

		private ListViewItem Line(string name, int quantity, double unitPrice, double subTotal)
		{
			ListViewItem oItem = new ListViewItem(name);
			oItem.SubItems.Add(quantity.ToString());
			// The item's text fills the name column; these sub-items fill quantity, unit price and
			// subtotal in that order.
			oItem.SubItems.Add(Money(unitPrice));
			oItem.SubItems.Add(Money(subTotal));
			return oItem;
		}

		private string Money(double value)
		{
			// A pattern containing "{0" is a composite format: "{0:0.00} EUR" turns 12.5 into
			// "12.50 EUR". Any other pattern is a numeric format; null or empty means "0.00", so 3
			// becomes "3.00". Both use the current culture's separators.
			string sPattern = m_oLocales.LocaleMoneyPattern;
			if (sPattern != null && sPattern.IndexOf("{0") >= 0)
				return String.Format(sPattern, value);
			return value.ToString(sPattern == null || sPattern == "" ? "0.00" : sPattern);
		}

		private void Finish_Click(object sender, EventArgs e)
		{
			// The click is forwarded only when something has subscribed.
			if (ButtonRight1 != null)
				ButtonRight1(this, e);
		}

		private void Back_Click(object sender, EventArgs e)
		{
			if (ButtonRight2 != null)
				ButtonRight2(this, e);
		}

		private void Print_Click(object sender, EventArgs e)
		{
			if (ButtonRight3 != null)
				ButtonRight3(this, e);
		}
	}
}
