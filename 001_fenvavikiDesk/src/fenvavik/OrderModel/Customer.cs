namespace fenvavik.OrderModel
{
	/// <summary>
	/// The customer of an order; an account customer (login) has a balance and a credit.
	/// </summary>
	public class Customer
	{
		public int CustomerInternalID;
		public string CustomerID;
		public int DealerID;
		public string CreationUser;
		public string CustomerLogin;
		public string CustomerPassword;
		public double CustomerBalance;
		public double CustomerCredit;
		public string CustomerName;
		public string CustomerSurname;
		public string CustomerCompany;
		public string CustomerNIF;
		public string CustomerAddress;
		public string CustomerCity;
		public string CustomerPostalCode;
		public string CustomerProvince;
		public string CustomerCountry;
		public string CustomerTelephone;
		public string CustomerMobile;
		public string CustomerEmail;
	}
}
