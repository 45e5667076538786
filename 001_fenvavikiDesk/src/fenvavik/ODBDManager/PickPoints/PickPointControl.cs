using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.PickPoints
{
	/// <summary>
	/// Reads the pick points (table ODPICKPOINTS).
	/// </summary>
	public class PickPointControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public PickPointControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The pick points of a dealer (an empty array when there is none).
		/// </summary>
		public PickPoint[] findPickPointsByDealerID(long dealerId)
		{
			DataTable table = m_bd.DoQuery("SELECT * FROM ODPICKPOINTS WHERE DealerID = ? ORDER BY PickPointID", dealerId);
			PickPoint[] list = (PickPoint[])RowMapper.FillAll(table, typeof(PickPoint));
			return list == null ? new PickPoint[0] : list;
		}
	}
}
