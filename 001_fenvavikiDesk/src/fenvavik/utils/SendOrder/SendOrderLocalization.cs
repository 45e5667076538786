/*
 * Holds the texts of the order sending window as public fields, each empty until a caller sets it.
 * SendOrder reads them to fill its title, tabs, column headers and list rows, and to write its
 * progress and error lines.
 */
namespace fenvavik.utils.SendOrder
{
	/// <summary>
	/// Texts of the order sending window.
	/// </summary>
	public class SendOrderLocalization
	{
		/// <summary>
		/// Follows the byte total in the size column, so an order of 2048 bytes shows as "2048 "
		/// plus this text.
		/// </summary>
		public string LocaleSendOrderBytes = "";
		public string LocaleSendOrderEnvio = "";
		public string LocaleSendOrderFiles = "";
		public string LocaleSendOrderFilesSended = "";
		public string LocaleSendOrderFilesToSend = "";
		public string LocaleSendOrderGroupTitle = "";
		public string LocaleSendOrderHistorial = "";
		public string LocaleSendOrderInProcessOrder = "";
		public string LocaleSendOrderName = "";
		public string LocaleSendOrderOrder = "";
		public string LocaleSendOrderOrigen = "";
		public string LocaleSendOrderProceso = "";
		public string LocaleSendOrderProgress = "";
		public string LocaleSendOrderReprocess = "";
		public string LocaleSendOrderRetries = "";
		public string LocaleSendOrderSize = "";
		public string LocaleSendOrderState = "";
		public string LocaleSendOrderTitle = "";
		public string LocaleSendOrderError1 = "";
		public string LocaleSendOrderError2 = "";
		public string LocaleSendOrderError3 = "";
		public string LocaleSendOrderQuestion = "";
		/// <summary>
		/// Serves both as the first tab's title and as the state of every order folder without
		/// end.xml.
		/// </summary>
		public string LocaleSendOrderPending = "";
		public string LocaleSendOrderSended = "";
		public string LocaleSendOrderProjectName = "";
	}
}
