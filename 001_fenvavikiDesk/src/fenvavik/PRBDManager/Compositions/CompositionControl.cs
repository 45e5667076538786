using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.PRBDManager.Products;
using fenvavik.utils.Database;

namespace fenvavik.PRBDManager.Compositions
{
	/// <summary>
	/// Reads the compositions of the catalogue.
	/// </summary>
	public class CompositionControl : ProductControl
	{
		/// <summary>
		/// Works on the database given.
		/// </summary>
		public CompositionControl(AccessDatabase bd) : base(bd)
		{
		}

		/// <summary>
		/// The compositions sorted by a field; null when there is none.
		/// </summary>
		public Composition[] findAllCompositionsOrderBy(string field, bool asc)
		{
			return (Composition[])findAll(enumWorkTypes.COMPOSER, typeof(Composition), field, asc);
		}

		/// <summary>
		/// The composition with the code; null when there is none.
		/// </summary>
		public Composition findCompositionByProductCode(string code)
		{
			return (Composition)findByCode(enumWorkTypes.COMPOSER, typeof(Composition), code);
		}
	}
}
