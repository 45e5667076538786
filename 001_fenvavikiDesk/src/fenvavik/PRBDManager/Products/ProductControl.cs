using System;
using fenvavik.ProductModel;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Products
{
	/// <summary>
	/// Reads the products (table PRPRODUCTS) of the product lists the dealer has
	/// (PRDEALERLISTPRODUCTS); the base of the album, gift and composition controls.
	/// </summary>
	public class ProductControl
	{
		protected AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public ProductControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// The products of a kind, in an array of type t; null when there is none.
		/// </summary>
		/// <param name="workType">kind of product</param>
		/// <param name="t">model class</param>
		/// <param name="where">more conditions ("" or " AND ...")</param>
		/// <param name="orderBy">SQL order ("" for none)</param>
		/// <param name="values">values of the conditions</param>
		protected Array find(enumWorkTypes workType, Type t, string where, string orderBy, params object[] values)
		{
			object[] all = new object[values.Length + 1];
			all[0] = workType;
			values.CopyTo(all, 1);
			return RowMapper.FillAll(m_bd.DoQuery("SELECT * FROM PRPRODUCTS WHERE iWorkType = ? AND IdListProduct IN (SELECT IdListProduct FROM PRDEALERLISTPRODUCTS)" + where + orderBy, all), t);
		}

		/// <summary>
		/// The products of a kind sorted by a field.
		/// </summary>
		protected Array findAll(enumWorkTypes workType, Type t, string field, bool asc)
		{
			return find(workType, t, "", String.Format(" ORDER BY {0} {1}", field, asc ? "ASC" : "DESC"));
		}

		/// <summary>
		/// The product of a kind with the code; null when there is none.
		/// </summary>
		protected object findByCode(enumWorkTypes workType, Type t, string code)
		{
			Array list = find(workType, t, " AND CodigoProducto = ?", "", code);
			return list == null ? null : list.GetValue(0);
		}

		/// <summary>
		/// Marks whether the template of a product has still to be downloaded and whether it is.
		/// </summary>
		public void markAsDownloadByProductIDAccess(int idProducto, bool toDownload, bool downloaded)
		{
			m_bd.DoNonQuery("UPDATE PRPRODUCTS SET ToDownload = ?, Downloaded = ? WHERE IDProducto = ?", toDownload, downloaded, idProducto);
		}
	}
}
