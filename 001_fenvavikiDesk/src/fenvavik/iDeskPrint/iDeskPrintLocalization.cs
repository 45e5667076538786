/*
 * Plain holder of the print screen texts: public fields with no logic, written by whoever builds
 * the screen and read as they stand. The string fields stay null until assigned, while the two
 * tables start empty rather than null, so they can be read or added to at once.
 */
using System.Collections;

namespace fenvavik.iDeskPrint
{
	/// <summary>
	/// Texts of the print (copies) screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskPrintLocalization
	{
		/// <summary>
		/// Starts as an empty table, never null; its keys and values are whatever the filler puts
		/// in.
		/// </summary>
		public Hashtable LocalePapers = new Hashtable();
		public Hashtable LocaleAdjusts = new Hashtable();
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleFenvavikRights;
		public string LocaleMargin, LocaleNoMargin;
		public string LocaleInfragisticsPriceFormat, LocalePriceFormat;
		public string LocaleNoSelectedAnyImage, LocaleYes, LocaleNon, LocaleDeleteImage, LocaleDeleteSelectedImage, LocaleDeleteAllImage;
		public string LocaleNoQualityAll, LocaleNoQualitys, LocaleOKQualityAll, LocaleOKQualitys, LocaleNoQuantity;
		public string LocaleSelect, LocaleDeleteImageButton, LocaleModifyChart, LocaleSubtotalPrice, LocaleSubtotalCopies,
			LocalePaper, LocaleCopias, LocalePrecio, LocaleAjuste, LocaleTotalImages, LocaleTotalCopies, LocaleTotalPrice,
			LocalePaperType, LocaleTitle, LocaleAjuste2, LocaleCopias2, LocaleSelectAll, LocaleAddCopies, LocaleDeleteCopies;
		public string LocaleInfoPanelTitle, LocaleInfoPanelContent, LocaleTamaño, LocaleAccion, LocaleEliminar, LocaleAceptar,
			LocalePedirCopias, LocaleAñadir, LocaleSeleccionarTodas, LocaleDesseleccionarTodas, LocaleInfoAccion, LocaleSummaryTotal, LocaleInfoEdicion;
	}
}
