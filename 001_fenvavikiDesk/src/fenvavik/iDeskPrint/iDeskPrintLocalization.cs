using System.Collections;

namespace fenvavik.iDeskPrint
{
	/// <summary>
	/// Texts of the print (copies) screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskPrintLocalization
	{
		/// <summary>Names of the paper surfaces (surface number → name).</summary>
		public Hashtable LocalePapers = new Hashtable();
		/// <summary>Names of the adjusts ("FILL", "BESTFIT", "FREE" → name).</summary>
		public Hashtable LocaleAdjusts = new Hashtable();
		/// <summary>Texts of the buttons (accept, cancel) and rights line.</summary>
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleFenvavikRights;
		/// <summary>Names of the margin choices.</summary>
		public string LocaleMargin, LocaleNoMargin;
		/// <summary>Number formats of the prices (LocalePriceFormat is used).</summary>
		public string LocaleInfragisticsPriceFormat, LocalePriceFormat;
		/// <summary>Messages: nothing chosen, yes and no, delete questions.</summary>
		public string LocaleNoSelectedAnyImage, LocaleYes, LocaleNon, LocaleDeleteImage, LocaleDeleteSelectedImage, LocaleDeleteAllImage;
		/// <summary>Quality warnings (all low, some low, all good, good) and "no copies" message.</summary>
		public string LocaleNoQualityAll, LocaleNoQualitys, LocaleOKQualityAll, LocaleOKQualitys, LocaleNoQuantity;
		/// <summary>Texts of the list and of its buttons.</summary>
		public string LocaleSelect, LocaleDeleteImageButton, LocaleModifyChart, LocaleSubtotalPrice, LocaleSubtotalCopies,
			LocalePaper, LocaleCopias, LocalePrecio, LocaleAjuste, LocaleTotalImages, LocaleTotalCopies, LocaleTotalPrice,
			LocalePaperType, LocaleTitle, LocaleAjuste2, LocaleCopias2, LocaleSelectAll, LocaleAddCopies, LocaleDeleteCopies;
		/// <summary>Texts of the help panel.</summary>
		public string LocaleInfoPanelTitle, LocaleInfoPanelContent, LocaleTamaño, LocaleAccion, LocaleEliminar, LocaleAceptar,
			LocalePedirCopias, LocaleAñadir, LocaleSeleccionarTodas, LocaleDesseleccionarTodas, LocaleInfoAccion, LocaleSummaryTotal, LocaleInfoEdicion;
	}
}
