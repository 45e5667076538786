/*
 * Holds the order summary screen's texts as public string fields without initial values, so any
 * text not set stays null. LocaleMoneyPattern is a format rather than a caption: it decides how
 * the summary writes every amount.
 */
namespace fenvavik.iDeskSummary
{
	/// <summary>
	/// Texts of the order summary screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskSummaryLocalization
	{
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleButtonRight3, LocaleFenvavikRights;
		public string LocaleTitleInfoPanel, LocaleContentInfoPanel;
		public string LocaleDatosCliente, LocaleDatosDeEnvio, LocaleDatosFacturacion, LocaleDatosPago, LocaleDatosRecogida, LocaleDatosSeleccionados, LocaleMetodoDeEnvio;
		public string LocaleDetalleProductos, LocaleDetalleColumnsSheets, LocaleDetalleColumnsCantidad, LocaleDetalleColumnsNombre,
			LocaleDetalleColumnsPrecioPorUnidad, LocaleDetalleColumnsSubTotal;
		public string LocaleMoneyPattern;
		public string LocaleTelPattern, LocaleTimePattern;
		public string LocaleOrderPanelNumberText, LocaleTotal, LocaleUndefined, LocaleProjectName, LocalePickPointCost;
	}
}
