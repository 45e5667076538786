namespace fenvavik.OrderModel
{
	/// <summary>
	/// A way the dealer lets the customer pay.
	/// </summary>
	public class PaymentMethod
	{
		/// <summary>
		/// Kinds of payment.
		/// </summary>
		public enum enumPaymentMethod
		{
			LocalPayOrCash,
			BankAccount,
			MoneyAccount,
			CreditAccount,
			TransferDelivery,
			PickPayAndGo_CreditCard,
			PickPayAndGo_Transfer
		}

		public int PaymentMethodID;
		public int DealerID;
		public enumPaymentMethod PaymentType;
		public string PaymentMethodDescription;
		public string PaymentInstructions;
		public double PaymentCreditLimit;
	}
}
