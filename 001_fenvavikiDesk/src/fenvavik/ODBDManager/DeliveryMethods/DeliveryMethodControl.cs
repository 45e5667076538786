using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.DeliveryMethods
{
	/// <summary>
	/// Reads the delivery methods (table ODDELIVERYMETHODS).
	/// </summary>
	public class DeliveryMethodControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public DeliveryMethodControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The delivery methods of a dealer (an empty array when there is none).
		/// </summary>
		public DeliveryMethod[] findDeliveryMethodsByDealerID(long dealerId)
		{
			DataTable table = m_bd.DoQuery("SELECT * FROM ODDELIVERYMETHODS WHERE DealerID = ? ORDER BY DeliveryMethodID", dealerId);
			DeliveryMethod[] list = (DeliveryMethod[])RowMapper.FillAll(table, typeof(DeliveryMethod));
			return list == null ? new DeliveryMethod[0] : list;
		}
	}
}
