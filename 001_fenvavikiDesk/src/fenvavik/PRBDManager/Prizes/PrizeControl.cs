using fenvavik.ProductModel;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Prizes
{
	/// <summary>
	/// Reads the price tiers (table PRPRIZES).
	/// </summary>
	public class PrizeControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public PrizeControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The price tiers of a product, from the fewest copies; null when there is none.
		/// </summary>
		public Price[] findPrizesByProductCode(string code)
		{
			return (Price[])RowMapper.FillAll(m_bd.DoQuery("SELECT PRPRIZES.* FROM PRPRIZES INNER JOIN PRPRODUCTS ON PRPRODUCTS.IDProducto = PRPRIZES.IDProducto WHERE PRPRODUCTS.CodigoProducto = ? ORDER BY PRPRIZES.PriceFrom", code), typeof(Price));
		}
	}
}
