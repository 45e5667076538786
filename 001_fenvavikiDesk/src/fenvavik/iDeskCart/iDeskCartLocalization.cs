/*
 * Texts of the cart screen, read by the cart's Locales setter and, for the two patterns, by its
 * Dealer setter.
 */
namespace fenvavik.iDeskCart
{
	/// <summary>
	/// Texts of the cart screen, filled by the workflow from the translations.
	/// </summary>
	public class iDeskCartLocalization
	{
		public string LocaleButtonRight1, LocaleButtonRight2, LocaleCheck, LocaleFenvavikRights;
		/// <summary>
		/// Listed in the index order of the cart's fields, NAME to PASS.
		/// </summary>
		public string LocaleFirstName, LocaleLastName, LocaleTelephoneNumber, LocaleMobile, LocaleEmail, LocaleAddress, LocaleCity,
			LocalePostalCode, LocaleProvince, LocaleCountry, LocaleEmpresa, LocaleNIF, LocaleUser, LocalePass;
		public string LocalePestañaDatosClienteTitle, LocalePestañaDatosFacturación, LocalePestañaDatosFormaDeEntrega, LocalePestañaDatosFormaDePago;
		public string LocaleLeftPanelDatosTitle, LocaleLeftPanelDatosContent, LocaleLeftPanelFormaEnvioTitle, LocaleLeftPanelFormaEnvioContent,
			LocaleLeftPanelFormaPagoTitle, LocaleLeftPanelFormaPagoContent;
		/// <summary>
		/// The two patterns are String.Format patterns with {0} name, {1} detail and {2} cost;
		/// without a "{" an entry shows only its name.
		/// </summary>
		public string LocaleRecogida, LocaleEntrega, LocalePickPoint, LocalePickPointPattern, LocaleDeliveryMethodPattern, LocalePickPointCostDescription;
		public string LocaleIntroducirDatosFacturacionDiferentes, LocaleOtraDireccionEntrega;
	}
}
