namespace fenvavik.iDeskSummary
{
	/// <summary>
	/// Texts of the order summary screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskSummaryLocalization
	{
		/// <summary>Texts of the buttons (finish, back, print) and rights line.</summary>
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleButtonRight3, LocaleFenvavikRights;
		/// <summary>Title and content of the help panel.</summary>
		public string LocaleTitleInfoPanel, LocaleContentInfoPanel;
		/// <summary>Titles of the customer, delivery, billing, payment, pick point and chosen data blocks, and of the delivery method.</summary>
		public string LocaleDatosCliente, LocaleDatosDeEnvio, LocaleDatosFacturacion, LocaleDatosPago, LocaleDatosRecogida, LocaleDatosSeleccionados, LocaleMetodoDeEnvio;
		/// <summary>Title and column headers of the product list.</summary>
		public string LocaleDetalleProductos, LocaleDetalleColumnsSheets, LocaleDetalleColumnsCantidad, LocaleDetalleColumnsNombre,
			LocaleDetalleColumnsPrecioPorUnidad, LocaleDetalleColumnsSubTotal;
		/// <summary>Number format of the amounts (a .NET format, or a pattern with {0}); userconfig.ini may give it.</summary>
		public string LocaleMoneyPattern;
		/// <summary>Telephone and time patterns (not used by this screen).</summary>
		public string LocaleTelPattern, LocaleTimePattern;
		/// <summary>Order number, total, "undefined", project name and pick point cost texts.</summary>
		public string LocaleOrderPanelNumberText, LocaleTotal, LocaleUndefined, LocaleProjectName, LocalePickPointCost;
	}
}
