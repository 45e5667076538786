namespace fenvavik.OrderModel
{
	/// <summary>
	/// The customer of an order; an account customer (login) has a balance and a credit.
	/// </summary>
	public class Customer
	{
		/// <summary>Internal id (0 for a customer without account).</summary>
		public int CustomerInternalID;
		/// <summary>Customer id on the server.</summary>
		public string CustomerID;
		/// <summary>Dealer of the customer.</summary>
		public int DealerID;
		/// <summary>Who created the customer ("ImageDesk" at the kiosk).</summary>
		public string CreationUser;
		/// <summary>Account login.</summary>
		public string CustomerLogin;
		/// <summary>Account password.</summary>
		public string CustomerPassword;
		/// <summary>Money in the account.</summary>
		public double CustomerBalance;
		/// <summary>Credit of the account.</summary>
		public double CustomerCredit;
		/// <summary>First name.</summary>
		public string CustomerName;
		/// <summary>Last name.</summary>
		public string CustomerSurname;
		/// <summary>Company.</summary>
		public string CustomerCompany;
		/// <summary>Tax number (NIF).</summary>
		public string CustomerNIF;
		/// <summary>Address.</summary>
		public string CustomerAddress;
		/// <summary>City.</summary>
		public string CustomerCity;
		/// <summary>Postal code.</summary>
		public string CustomerPostalCode;
		/// <summary>Province.</summary>
		public string CustomerProvince;
		/// <summary>Country.</summary>
		public string CustomerCountry;
		/// <summary>Telephone.</summary>
		public string CustomerTelephone;
		/// <summary>Mobile telephone.</summary>
		public string CustomerMobile;
		/// <summary>E-mail.</summary>
		public string CustomerEmail;
	}
}
