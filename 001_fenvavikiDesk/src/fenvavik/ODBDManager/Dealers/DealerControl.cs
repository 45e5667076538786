using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.Dealers
{
	/// <summary>
	/// Reads the dealers (table ODDEALERS).
	/// </summary>
	public class DealerControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public DealerControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The dealer with the id, without its lists; null when there is none.
		/// </summary>
		public Dealer findDealerByID(long dealerId)
		{
			DataTable table = m_bd.DoQuery("SELECT * FROM ODDEALERS WHERE DealerInternalID = ?", dealerId);
			Dealer[] list = (Dealer[])RowMapper.FillAll(table, typeof(Dealer));
			return list == null ? null : list[0];
		}
	}
}
