using fenvavik.ProductModel.Products;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Prints
{
	/// <summary>
	/// Reads the print sizes (PRPRODUCTS with PRPRINTS).
	/// </summary>
	public class PrintControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public PrintControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The print sizes of the dealer's lists in the SQL order given; null when there is none.
		/// </summary>
		public Print[] findAllPrintsOrderBy(string orderBy)
		{
			return (Print[])RowMapper.FillAll(m_bd.DoQuery("SELECT PRPRODUCTS.*, PRPRINTS.PrintWidth, PRPRINTS.PrintHeight, PRPRINTS.NivelOptimizacion, PRPRINTS.PaperSurface FROM PRPRODUCTS INNER JOIN PRPRINTS ON PRPRINTS.IDProducto = PRPRODUCTS.IDProducto WHERE PRPRODUCTS.IdListProduct IN (SELECT IdListProduct FROM PRDEALERLISTPRODUCTS) ORDER BY " + orderBy), typeof(Print));
		}
	}
}
