using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.OrderManager
{
	/// <summary>
	/// Keeps the customers of the kiosk (table ODCUSTOMERS).
	/// </summary>
	public class CustomerManager
	{
		/// <summary>
		/// Stores the customer of an order.
		/// </summary>
		public static void saveCustomer(Customer customer, AccessDatabase bd)
		{
			RowMapper.Save(bd, "ODCUSTOMERS", customer);
		}

		/// <summary>
		/// The last customer stored, or a new customer when there is none.
		/// </summary>
		public static Customer loadCustomer(AccessDatabase bd)
		{
			DataTable table = bd.DoQuery("SELECT * FROM ODCUSTOMERS ORDER BY CustomerRowID DESC LIMIT 1");
			Customer customer = new Customer();
			if (table.Rows.Count > 0)
			{
				RowMapper.Fill(table.Rows[0], customer);
			}
			return customer;
		}
	}
}
