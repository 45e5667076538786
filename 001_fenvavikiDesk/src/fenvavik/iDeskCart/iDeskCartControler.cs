/*
 * Cart screen as a UserControl: fourteen text boxes on its tabs hold the customer, billing and
 * login data, and three drop-down lists hold the dealer's pick points, delivery methods and
 * payment methods. Locales is set by the constructor, then the caller sets Dealer and after it
 * Order; Dealer fills each list in the dealer's array order, so a list index is also an index into
 * the dealer's array. Each change of a radio button or list writes the choice into the order at
 * once through Choice_Changed, while the typed customer data goes into the order only when Order
 * is read. The check methods test fields and show the first missing one in the error line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using fenvavik.OrderModel;

namespace fenvavik.iDeskCart
{
	/// <summary>
	/// Asks whether a customer login and password are valid; mesg receives the text to show.
	/// </summary>
	public delegate bool OnCheckLogPass(string login, string password, ref string mesg);

	/// <summary>
	/// Cart: the customer's data, billing data, how the order is delivered (pick point or
	/// delivery method) and paid, from the dealer's lists. The choices go into the order.
	/// </summary>
	public class iDeskCartControler : UserControl
	{
		/// <summary>
		/// Raised by the first right-hand button (m_oNext); the screen runs none of its check
		/// methods before raising it.
		/// </summary>
		public event EventHandler ButtonRight1Click;
		public event EventHandler ButtonRight2Click;
		/// <summary>
		/// Asked only by the check button; with no handler attached that button does nothing.
		/// </summary>
		public event OnCheckLogPass CheckLoginPassword;

		/// <summary>
		/// Indexes into m_aFields and m_aLabels, in the same order as the Locales label names and
		/// the ShowCustomer values. NAME to COUNTRY go on the customer tab, COMPANY and NIF on the
		/// billing tab, USER and PASS on the payment tab.
		/// </summary>
		private const int NAME = 0, SURNAME = 1, PHONE = 2, MOBILE = 3, EMAIL = 4, ADDRESS = 5, CITY = 6, POSTAL = 7,
			PROVINCE = 8, COUNTRY = 9, COMPANY = 10, NIF = 11, USER = 12, PASS = 13;

		private iDeskCartLocalization m_oLocales;
		private Order m_oOrder;
		/// <summary>
		/// Starts as an empty dealer so the order setter can search its lists before any dealer is
		/// set; a null list gives -1 there.
		/// </summary>
		private Dealer m_oDealer = new Dealer();
		/// <summary>
		/// True while lists and selections are set from code, so the events they raise don't reach
		/// Choice_Changed and write half-set choices into the order.
		/// </summary>
		private bool m_bLoading;
		private TextBox[] m_aFields = new TextBox[14];
		private Label[] m_aLabels = new Label[14];
		/// <summary>
		/// Left-hand help panels, in order: customer data, delivery, payment.
		/// </summary>
		private Label[] m_aInfo = new Label[3];
		private TabControl m_oTabs = new TabControl();
		private CheckBox m_oBilling = new CheckBox();
		private RadioButton m_oPick = new RadioButton();
		private RadioButton m_oSend = new RadioButton();
		private ComboBox m_oPickPoint = new ComboBox();
		private ComboBox m_oDelivery = new ComboBox();
		private ComboBox m_oPayment = new ComboBox();
		private Label m_oPaymentInfo = new Label();
		private Button m_oCheck = new Button();
		private Label m_oError = new Label();
		private Button m_oNext = new Button();
		private Button m_oBack = new Button();
		private Label m_oRights = new Label();

		/// <summary>
		/// Builds the screen with its texts; the images folder and the appearance are not used.
		/// </summary>
		public iDeskCartControler(string imagesFolder, iDeskCartAppearance appearance, iDeskCartLocalization locale)
		{
			for (int i = 0; i < m_aInfo.Length; i++)
			{
				m_aInfo[i] = new Label();
				m_aInfo[i].SetBounds(10, 10 + i * 150, 220, 140);
				Controls.Add(m_aInfo[i]);
			}
			m_oTabs.SetBounds(240, 10, 560, 420);
			for (int i = 0; i < 4; i++)
				m_oTabs.TabPages.Add(new TabPage());
			for (int i = 0; i < m_aFields.Length; i++)
			{
				// Example: i = 11 (NIF) gives page 1, row 2, under the billing check box that sits
				// in row 0's place; i = 13 (PASS) gives page 3, row 4, under the payment list and
				// its instructions.
				int iPage = i <= COUNTRY ? 0 : (i <= NIF ? 1 : 3);
				int iRow = i <= COUNTRY ? i : (i <= NIF ? i - COMPANY + 1 : i - USER + 3);
				m_aLabels[i] = new Label();
				m_aLabels[i].SetBounds(10, 12 + iRow * 34, 160, 24);
				m_aFields[i] = new TextBox();
				m_aFields[i].SetBounds(180, 10 + iRow * 34, 340, 24);
				m_oTabs.TabPages[iPage].Controls.Add(m_aLabels[i]);
				m_oTabs.TabPages[iPage].Controls.Add(m_aFields[i]);
			}
			m_aFields[PASS].PasswordChar = '*';
			m_oBilling.SetBounds(10, 10, 500, 24);
			m_oTabs.TabPages[1].Controls.Add(m_oBilling);
			m_oPick.SetBounds(10, 10, 500, 24);
			m_oPickPoint.SetBounds(30, 40, 480, 24);
			m_oSend.SetBounds(10, 80, 500, 24);
			m_oDelivery.SetBounds(30, 110, 480, 24);
			m_oTabs.TabPages[2].Controls.AddRange(new Control[] { m_oPick, m_oPickPoint, m_oSend, m_oDelivery });
			m_oPayment.SetBounds(10, 10, 500, 24);
			m_oPaymentInfo.SetBounds(10, 40, 500, 50);
			m_oCheck.SetBounds(180, 180, 140, 28);
			m_oTabs.TabPages[3].Controls.AddRange(new Control[] { m_oPayment, m_oPaymentInfo, m_oCheck });
			m_oPickPoint.DropDownStyle = m_oDelivery.DropDownStyle = m_oPayment.DropDownStyle = ComboBoxStyle.DropDownList;
			m_oError.SetBounds(240, 440, 560, 24);
			m_oNext.SetBounds(820, 10, 140, 40);
			m_oBack.SetBounds(820, 60, 140, 40);
			m_oRights.Dock = DockStyle.Bottom;
			m_oPick.CheckedChanged += new EventHandler(Choice_Changed);
			m_oSend.CheckedChanged += new EventHandler(Choice_Changed);
			m_oPickPoint.SelectedIndexChanged += new EventHandler(Choice_Changed);
			m_oDelivery.SelectedIndexChanged += new EventHandler(Choice_Changed);
			m_oPayment.SelectedIndexChanged += new EventHandler(Choice_Changed);
			m_oCheck.Click += new EventHandler(Check_Click);
			m_oNext.Click += new EventHandler(Next_Click);
			m_oBack.Click += new EventHandler(Back_Click);
			Controls.AddRange(new Control[] { m_oTabs, m_oError, m_oNext, m_oBack, m_oRights });
			// Runs after all controls exist, since it writes their texts; Dealer also needs it,
			// because it formats the list entries with its patterns.
			Locales = locale;
			Visible = false;
		}

		public Control Control
		{
			get { return this; }
		}

		public string Login
		{
			get { return m_aFields[USER].Text; }
		}

		public string Password
		{
			get { return m_aFields[PASS].Text; }
		}

		public Dealer Dealer
		{
			set
			{
				m_oDealer = value;
				// Clearing and refilling the lists may change their selections; the flag keeps
				// Choice_Changed from writing that into the order.
				m_bLoading = true;
				m_oPickPoint.Items.Clear();
				m_oDelivery.Items.Clear();
				m_oPayment.Items.Clear();
				if (value.PickPointList != null)
					foreach (PickPoint oPoint in value.PickPointList)
						m_oPickPoint.Items.Add(Pattern(m_oLocales.LocalePickPointPattern, oPoint.PickPointName, oPoint.PickPointAddress, oPoint.PickPointCost));
				if (value.DeliveryMethodList != null)
					foreach (DeliveryMethod oMethod in value.DeliveryMethodList)
						m_oDelivery.Items.Add(Pattern(m_oLocales.LocaleDeliveryMethodPattern, oMethod.DeliveryDescription, oMethod.DeliveryCost, oMethod.DeliveryCost));
				if (value.PaymentMethodList != null)
					foreach (PaymentMethod oMethod in value.PaymentMethodList)
						m_oPayment.Items.Add(oMethod.PaymentMethodDescription);
				// A way of delivery whose list is empty can't be chosen; the order setter reads
				// m_oPick.Enabled, so Dealer must be set before Order.
				m_oPick.Enabled = m_oPickPoint.Items.Count > 0;
				m_oSend.Enabled = m_oDelivery.Items.Count > 0;
				m_bLoading = false;
			}
		}

		/// <summary>
		/// The order: setting it shows its customer and choices; reading it writes the typed data
		/// into its customer.
		/// </summary>
		public Order Order
		{
			get
			{
				// Reading needs Order set first. A missing customer is created here so the typed
				// fields have somewhere to go; login and password are not copied.
				if (m_oOrder.Customer == null)
					m_oOrder.Customer = new Customer();
				Customer c = m_oOrder.Customer;
				c.CustomerName = m_aFields[NAME].Text;
				c.CustomerSurname = m_aFields[SURNAME].Text;
				c.CustomerTelephone = m_aFields[PHONE].Text;
				c.CustomerMobile = m_aFields[MOBILE].Text;
				c.CustomerEmail = m_aFields[EMAIL].Text;
				c.CustomerAddress = m_aFields[ADDRESS].Text;
				c.CustomerCity = m_aFields[CITY].Text;
				c.CustomerPostalCode = m_aFields[POSTAL].Text;
				c.CustomerProvince = m_aFields[PROVINCE].Text;
				c.CustomerCountry = m_aFields[COUNTRY].Text;
				c.CustomerCompany = m_aFields[COMPANY].Text;
				c.CustomerNIF = m_aFields[NIF].Text;
				// Writes the current delivery and payment choices as well, so the order read
				// matches the screen.
				Choice_Changed(this, EventArgs.Empty);
				return m_oOrder;
			}
			set
			{
				m_oOrder = value;
				ShowCustomer();
				m_bLoading = true;
				// Example: PickOrSend "PICK" with pick points listed checks Pick; with no pick
				// points neither button is checked, and the Choice_Changed call below writes
				// "NONE" into the order.
				m_oSend.Checked = value.PickOrSend == "SEND";
				m_oPick.Checked = m_oPick.Enabled && !m_oSend.Checked;
				// A choice that is null or not in the dealer's current list gives -1 and leaves
				// the list unselected; the order keeps its earlier value, as Choice_Changed writes
				// only lists with a selection.
				m_oPickPoint.SelectedIndex = IndexOf(m_oDealer.PickPointList, value.PickPoint);
				m_oDelivery.SelectedIndex = IndexOf(m_oDealer.DeliveryMethodList, value.DeliveryMethod);
				m_oPayment.SelectedIndex = IndexOf(m_oDealer.PaymentMethodList, value.PaymentMethod);
				m_bLoading = false;
				// Runs once with the flag off to write the settled choices, PickOrSend included,
				// into the order.
				Choice_Changed(this, EventArgs.Empty);
			}
		}

		public iDeskCartLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				// Fourteen names, in the index order of the field constants.
				string[] aNames = new string[] { value.LocaleFirstName, value.LocaleLastName, value.LocaleTelephoneNumber, value.LocaleMobile,
					value.LocaleEmail, value.LocaleAddress, value.LocaleCity, value.LocalePostalCode, value.LocaleProvince, value.LocaleCountry,
					value.LocaleEmpresa, value.LocaleNIF, value.LocaleUser, value.LocalePass };
				for (int i = 0; i < aNames.Length; i++)
					m_aLabels[i].Text = aNames[i];
				m_oTabs.TabPages[0].Text = value.LocalePestañaDatosClienteTitle;
				m_oTabs.TabPages[1].Text = value.LocalePestañaDatosFacturación;
				m_oTabs.TabPages[2].Text = value.LocalePestañaDatosFormaDeEntrega;
				m_oTabs.TabPages[3].Text = value.LocalePestañaDatosFormaDePago;
				// Each panel shows its title, a blank line, then its text.
				m_aInfo[0].Text = String.Format("{0}\n\n{1}", value.LocaleLeftPanelDatosTitle, value.LocaleLeftPanelDatosContent);
				m_aInfo[1].Text = String.Format("{0}\n\n{1}", value.LocaleLeftPanelFormaEnvioTitle, value.LocaleLeftPanelFormaEnvioContent);
				m_aInfo[2].Text = String.Format("{0}\n\n{1}", value.LocaleLeftPanelFormaPagoTitle, value.LocaleLeftPanelFormaPagoContent);
				m_oBilling.Text = value.LocaleIntroducirDatosFacturacionDiferentes;
				m_oPick.Text = value.LocaleRecogida;
				m_oSend.Text = value.LocaleEntrega;
				m_oCheck.Text = value.LocaleCheck;
				m_oNext.Text = value.LocaleButtonRight1;
				m_oBack.Text = value.LocaleButtonRight2;
				m_oRights.Text = value.LocaleFenvavikRights;
			}
		}

		#region Checks

		/// <summary>
		/// True when name, surname and telephone are typed.
		/// </summary>
		public bool checkCustomerData()
		{
			return Required(new int[] { NAME, SURNAME, PHONE });
		}

		/// <summary>
		/// True unless other billing data is asked for and company or NIF is missing.
		/// </summary>
		public bool checkBillingData()
		{
			// When other billing data isn't asked for, this returns true without calling Required,
			// so the error line keeps what it showed.
			return !m_oBilling.Checked || Required(new int[] { COMPANY, NIF });
		}

		/// <summary>
		/// True unless the order is picked up and no pick point is chosen.
		/// </summary>
		public bool checkPickpointSelected()
		{
			// Never writes the error line, even when it fails.
			return !m_oPick.Checked || m_oPickPoint.SelectedIndex >= 0;
		}

		/// <summary>
		/// True unless the order is delivered and address, city or postal code is missing.
		/// </summary>
		public bool checkAddressData()
		{
			return !m_oSend.Checked || Required(new int[] { ADDRESS, CITY, POSTAL });
		}

		/// <summary>
		/// True when every field given is typed; otherwise the first empty one is named as the
		/// error text.
		/// </summary>
		private bool Required(int[] fields)
		{
			foreach (int i in fields)
			{
				// Trimmed, so a field of spaces counts as empty. Example: NAME typed and SURNAME
				// blank shows the SURNAME label text in red and stops before PHONE.
				if (m_aFields[i].Text.Trim() == "")
				{
					SetErrorText(m_aLabels[i].Text, false);
					return false;
				}
			}
			// Every given field typed: the error line is emptied and turns green.
			SetErrorText("", true);
			return true;
		}

		#endregion

		/// <summary>
		/// Shows a text under the form: in green when ok, in red when not.
		/// </summary>
		public void SetErrorText(string text, bool ok)
		{
			m_oError.Text = text;
			m_oError.ForeColor = ok ? Color.DarkGreen : Color.Red;
		}

		/// <summary>
		/// Lets the customer change the payment method, or not.
		/// </summary>
		public void SetComboPaymentMethodEnabled(bool enabled)
		{
			m_oPayment.Enabled = enabled;
		}

		/// <summary>
		/// Hides the help panels of delivery and payment (offline).
		/// </summary>
		public void HideDeliveryAndPaymentInfo()
		{
			m_aInfo[1].Visible = false;
			m_aInfo[2].Visible = false;
		}

		/// <summary>
		/// Shows the first payment method under the given name, with its instructions.
		/// </summary>
		public void TraducirFormaPago(string description, string instructions)
		{
			// Nothing to rename when the dealer has no payment methods.
			if (m_oPayment.Items.Count == 0)
				return;
			// The selection is read before item 0 is replaced and set back under the loading flag,
			// so the order's payment method is not written again.
			int iSelected = m_oPayment.SelectedIndex;
			m_bLoading = true;
			m_oPayment.Items[0] = description;
			m_oPayment.SelectedIndex = iSelected;
			m_bLoading = false;
			// When another method is selected its own instructions stay shown.
			if (iSelected == 0)
				m_oPaymentInfo.Text = instructions;
		}

		private void ShowCustomer()
		{
			// A missing customer shows empty fields but is not stored into the order; null values
			// show as empty text. Login and password fields keep what was typed.
			Customer c = m_oOrder.Customer == null ? new Customer() : m_oOrder.Customer;
			string[] aValues = new string[] { c.CustomerName, c.CustomerSurname, c.CustomerTelephone, c.CustomerMobile, c.CustomerEmail,
				c.CustomerAddress, c.CustomerCity, c.CustomerPostalCode, c.CustomerProvince, c.CustomerCountry, c.CustomerCompany, c.CustomerNIF };
			for (int i = 0; i < aValues.Length; i++)
				m_aFields[i].Text = aValues[i] == null ? "" : aValues[i];
		}

		/// <summary>
		/// Writes the delivery and payment choices into the order.
		/// </summary>
		private void Choice_Changed(object sender, EventArgs e)
		{
			if (m_bLoading || m_oOrder == null)
				return;
			// Neither radio button checked, for example when the dealer has no entries for either,
			// gives "NONE".
			m_oOrder.PickOrSend = m_oSend.Checked ? "SEND" : (m_oPick.Checked ? "PICK" : "NONE");
			// The list index maps straight into the dealer's array because Dealer fills the list
			// in array order; with no selection the order keeps its earlier choice.
			if (m_oPickPoint.SelectedIndex >= 0)
				m_oOrder.PickPoint = m_oDealer.PickPointList[m_oPickPoint.SelectedIndex];
			if (m_oDelivery.SelectedIndex >= 0)
				m_oOrder.DeliveryMethod = m_oDealer.DeliveryMethodList[m_oDelivery.SelectedIndex];
			if (m_oPayment.SelectedIndex >= 0)
			{
				m_oOrder.PaymentMethod = m_oDealer.PaymentMethodList[m_oPayment.SelectedIndex];
				m_oPaymentInfo.Text = m_oOrder.PaymentMethod.PaymentInstructions;
			}
		}

		private void Check_Click(object sender, EventArgs e)
		{
			// Filled by the handler through ref; it starts empty so an untouched message empties
			// the error line.
			string sMesg = "";
			if (CheckLoginPassword == null)
				return;
			bool bValid = CheckLoginPassword(Login, Password, ref sMesg);
			SetErrorText(sMesg, bValid);
			// On a valid login the customer fields are reloaded from the order's current customer.
			if (bValid)
				ShowCustomer();
		}

		private void Next_Click(object sender, EventArgs e)
		{
			if (ButtonRight1Click != null)
				ButtonRight1Click(this, e);
		}

		private void Back_Click(object sender, EventArgs e)
		{
			if (ButtonRight2Click != null)
				ButtonRight2Click(this, e);
		}

		private static string Pattern(string pattern, string name, object detail, double cost)
		{
			// Without a pattern, or with one holding no "{", the entry is just the name. Example:
			// pattern "{0} ({2})", name "Shop", cost 3.5 gives "Shop (3.50)"; the decimal sign
			// follows the current culture.
			if (pattern == null || pattern.IndexOf("{") < 0)
				return name;
			return String.Format(pattern, name, detail, cost.ToString("0.00"));
		}

		private static int IndexOf(Array list, object item)
		{
			// Array.IndexOf compares with Equals, so a choice matches only an element its type's
			// Equals accepts, the same object unless Equals is overridden.
			return list == null || item == null ? -1 : Array.IndexOf(list, item);
		}
	}
}
