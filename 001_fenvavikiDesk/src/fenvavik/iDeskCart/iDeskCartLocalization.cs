namespace fenvavik.iDeskCart
{
	/// <summary>
	/// Texts of the cart screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskCartLocalization
	{
		/// <summary>Texts of the buttons (next, and cancel or back), of "check" and rights line.</summary>
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleCheck, LocaleFenvavikRights;
		/// <summary>Names of the customer's fields.</summary>
		public string LocaleFirstName, LocaleLastName, LocaleTelephoneNumber, LocaleMobile, LocaleEmail, LocaleAddress, LocaleCity,
			LocalePostalCode, LocaleProvince, LocaleCountry, LocaleEmpresa, LocaleNIF, LocaleUser, LocalePass;
		/// <summary>Titles of the tabs.</summary>
		public string LocalePestañaDatosClienteTitle, LocalePestañaDatosFacturación, LocalePestañaDatosFormaDeEntrega, LocalePestañaDatosFormaDePago;
		/// <summary>Titles and contents of the three help panels.</summary>
		public string LocaleLeftPanelDatosTitle, LocaleLeftPanelDatosContent, LocaleLeftPanelFormaEnvioTitle, LocaleLeftPanelFormaEnvioContent,
			LocaleLeftPanelFormaPagoTitle, LocaleLeftPanelFormaPagoContent;
		/// <summary>Delivery choices: pick up at a pick point, or delivery; patterns of their lists ({0} name, {1} address or cost, {2} cost).</summary>
		public string LocaleRecogida, LocaleEntrega, LocalePickPoint, LocalePickPointPattern, LocaleDeliveryMethodPattern, LocalePickPointCostDescription;
		/// <summary>Checks for other billing data and another delivery address.</summary>
		public string LocaleIntroducirDatosFacturacionDiferentes, LocaleOtraDireccionEntrega;
	}
}
