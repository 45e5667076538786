using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.Laboratories
{
	/// <summary>
	/// Reads the laboratories (table ODLABORATORIES).
	/// </summary>
	public class LaboratoryControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public LaboratoryControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The laboratory of a dealer; null when there is none.
		/// </summary>
		public Laboratory findLaboratoryByDealerID(long dealerId)
		{
			DataTable table = m_bd.DoQuery("SELECT ODLABORATORIES.* FROM ODLABORATORIES INNER JOIN ODDEALERS ON ODDEALERS.IdLaboratory = ODLABORATORIES.IdLaboratory WHERE ODDEALERS.DealerInternalID = ?", dealerId);
			Laboratory[] list = (Laboratory[])RowMapper.FillAll(table, typeof(Laboratory));
			return list == null ? null : list[0];
		}
	}
}
