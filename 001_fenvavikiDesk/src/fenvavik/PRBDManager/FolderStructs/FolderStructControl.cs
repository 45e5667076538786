using fenvavik.ProductModel;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.FolderStructs
{
	/// <summary>
	/// Reads the collections of the catalogue (table PRFOLDERSTRUCTS).
	/// </summary>
	public class FolderStructControl
	{
		private AccessDatabase m_bd;

		/// <summary>
		/// Works on the database given.
		/// </summary>
		public FolderStructControl(AccessDatabase bd)
		{
			m_bd = bd;
		}

		/// <summary>
		/// All the collections (an empty array when there is none).
		/// </summary>
		public FolderStruct[] findAllFolderStructs()
		{
			FolderStruct[] list = (FolderStruct[])RowMapper.FillAll(m_bd.DoQuery("SELECT * FROM PRFOLDERSTRUCTS ORDER BY IdFolder"), typeof(FolderStruct));
			return list == null ? new FolderStruct[0] : list;
		}

		/// <summary>
		/// The first collection of a kind of work; null when there is none.
		/// </summary>
		public FolderStruct getFolderStruct(enumWorkTypes workType)
		{
			FolderStruct[] list = (FolderStruct[])RowMapper.FillAll(m_bd.DoQuery("SELECT * FROM PRFOLDERSTRUCTS WHERE WorkType = ? ORDER BY IdFolder", workType), typeof(FolderStruct));
			return list == null ? null : list[0];
		}
	}
}
