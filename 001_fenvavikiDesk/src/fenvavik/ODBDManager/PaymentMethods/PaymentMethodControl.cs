using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.PaymentMethods
{
	/// <summary>
	/// Reads the payment methods (table ODPAYMENTMETHODS).
	/// </summary>
	public class PaymentMethodControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public PaymentMethodControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The payment methods of a dealer (an empty array when there is none).
		/// </summary>
		public PaymentMethod[] findPaymentMethodsByDealerID(long dealerId)
		{
			DataTable table = m_bd.DoQuery("SELECT * FROM ODPAYMENTMETHODS WHERE DealerID = ? ORDER BY PaymentMethodID", dealerId);
			PaymentMethod[] list = (PaymentMethod[])RowMapper.FillAll(table, typeof(PaymentMethod));
			return list == null ? new PaymentMethod[0] : list;
		}
	}
}
