// Stand-in for the maker's customer web services (the dealer's own and the Tecnolab one): account
// customers from the stand-in server's data file (ServerData.xml); no HTTP. A charge to a prepaid
// account is billing: it answers unpaid unless a test sets AcceptCharges.
using fenvavik.OrderModel;
using fenvavik.Server;

namespace fenvavik.CustomerWebServices
{
	/// <summary>
	/// Client of the customer service.
	/// </summary>
	public class CustomerWebServices
	{
		private string m_sUrl;

		/// <summary>
		/// Client of the service at the given address.
		/// </summary>
		public CustomerWebServices(string url)
		{
			m_sUrl = url;
		}

		/// <summary>
		/// True when the login and password are those of a customer of the dealer.
		/// </summary>
		public bool isValidCustomer(string login, string password, int dealerId)
		{
			Customer oCustomer = ServerData.Load().FindCustomer(login);
			return oCustomer != null && oCustomer.CustomerPassword == password && oCustomer.DealerID == dealerId;
		}

		/// <summary>
		/// The customer with this login, or null.
		/// </summary>
		public Customer getCustomerInfoByLogin(string login)
		{
			return ServerData.Load().FindCustomer(login);
		}

		/// <summary>
		/// Whether a charge to a prepaid account is accepted; false (unpaid) unless a test sets it.
		/// </summary>
		public static bool AcceptCharges = false;

		/// <summary>
		/// Charges the amount to the customer's prepaid account; false (unpaid) unless AcceptCharges
		/// is set, when the login is wrong or the balance is too small.
		/// </summary>
		public bool modifyCustomerBalance(string login, string password, double amount)
		{
			if (!AcceptCharges)
				return false;
			ServerData oData = ServerData.Load();
			Customer oCustomer = oData.FindCustomer(login);
			if (oCustomer == null || oCustomer.CustomerPassword != password || oCustomer.CustomerBalance < amount)
				return false;
			oCustomer.CustomerBalance -= amount;
			oData.Save();
			return true;
		}
	}

	/// <summary>
	/// Client of the Tecnolab customer service (no address setting): the same customers, whatever
	/// their dealer.
	/// </summary>
	public class TecnolabCustomerWebServices : CustomerWebServices
	{
		/// <summary>
		/// Client of the service.
		/// </summary>
		public TecnolabCustomerWebServices() : base(null)
		{
		}

		/// <summary>
		/// True when the login and password are those of a customer.
		/// </summary>
		public bool isValidCustomer(string login, string password)
		{
			Customer oCustomer = getCustomerInfoByLogin(login);
			return oCustomer != null && oCustomer.CustomerPassword == password;
		}
	}
}
