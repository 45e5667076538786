using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.PRBDManager.Products;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Albums
{
	/// <summary>
	/// Reads the albums of the catalogue.
	/// </summary>
	public class AlbumControl : ProductControl
	{
		/// <summary>
		/// Works on the database given.
		/// </summary>
		public AlbumControl(AccessDatabase bd) : base(bd)
		{
		}

		/// <summary>
		/// The albums sorted by a field; null when there is none.
		/// </summary>
		public Album[] findAllAlbumsOrderBy(string field, bool asc)
		{
			return (Album[])findAll(enumWorkTypes.ALBUM, typeof(Album), field, asc);
		}

		/// <summary>
		/// The album with the code; null when there is none.
		/// </summary>
		public Album findAlbumByProductCode(string code)
		{
			return (Album)findByCode(enumWorkTypes.ALBUM, typeof(Album), code);
		}
	}
}
