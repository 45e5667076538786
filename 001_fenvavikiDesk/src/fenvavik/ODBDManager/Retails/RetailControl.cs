using System.Data;
using fenvavik.OrderModel;
using fenvavik.utils.Database;

namespace fenvavik.ODBDManager.Retails
{
	/// <summary>
	/// Reads and stores the retails (table ODRETAILS).
	/// </summary>
	public class RetailControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public RetailControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// Stores a retail (replacing the one with its id); nothing when it is null.
		/// </summary>
		/// <param name="retail">the retail</param>
		/// <param name="bTransaction">true to store it in a transaction of its own</param>
		public void insertAccess(ref Retail retail, bool bTransaction)
		{
			if (retail == null)
			{
				return;
			}
			if (bTransaction)
			{
				m_bd.BeginTransaction();
			}
			RowMapper.Save(m_bd, "ODRETAILS", retail);
			if (bTransaction)
			{
				m_bd.CommitTransaction();
			}
		}

		/// <summary>
		/// The retail with the retail key; null when there is none.
		/// </summary>
		public Retail findRetailByID(string retailKey)
		{
			DataTable table = m_bd.DoQuery("SELECT * FROM ODRETAILS WHERE RetailKey = ?", retailKey);
			Retail[] list = (Retail[])RowMapper.FillAll(table, typeof(Retail));
			return list == null ? null : list[0];
		}
	}
}
