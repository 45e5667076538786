using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.Orders
{
	/// <summary>
	/// Gives the local order numbers (table ODORDERS).
	/// </summary>
	public class OrderControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public OrderControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// Reserves the next free order of the dealer: a new row of ODORDERS, whose id is the
		/// order id and gives the order number ("L" and seven digits).
		/// </summary>
		public Order getAvailableOrder(long dealerId)
		{
			Order order = new Order();
			order.OrderDate = System.DateTime.Now;
			m_bd.DoNonQuery("INSERT INTO ODORDERS (DealerID, OrderDate) VALUES (?, ?)", dealerId, order.OrderDate);
			order.OrderID = System.Convert.ToInt32(m_bd.DoScalar("SELECT last_insert_rowid()"));
			order.DealerOrderNumber = System.String.Format("L{0:D7}", order.OrderID);
			m_bd.DoNonQuery("UPDATE ODORDERS SET DealerOrderNumber = ? WHERE OrderID = ?", order.DealerOrderNumber, order.OrderID);
			return order;
		}
	}
}
