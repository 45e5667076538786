using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.PRBDManager.Products;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Gifts
{
	/// <summary>
	/// Reads the gifts of the catalogue.
	/// </summary>
	public class GiftControl : ProductControl
	{
		/// <summary>
		/// Works on the database given.
		/// </summary>
		public GiftControl(AccessDatabase bd) : base(bd)
		{
		}

		/// <summary>
		/// The gifts sorted by a field; null when there is none.
		/// </summary>
		public Gift[] findAllGiftsOrderBy(string field, bool asc)
		{
			return (Gift[])findAll(enumWorkTypes.GIFT, typeof(Gift), field, asc);
		}

		/// <summary>
		/// The gift with the code; null when there is none.
		/// </summary>
		public Gift findGiftByProductCode(string code)
		{
			return (Gift)findByCode(enumWorkTypes.GIFT, typeof(Gift), code);
		}
	}
}
