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
			/// <summary>Cash at the shop.</summary>
			LocalPayOrCash,
			/// <summary>Card (virtual TPV).</summary>
			BankAccount,
			/// <summary>Prepaid account of the customer.</summary>
			MoneyAccount,
			/// <summary>Credit account of the customer.</summary>
			CreditAccount,
			/// <summary>Bank transfer, delivery.</summary>
			TransferDelivery,
			/// <summary>Pick, pay by card and go.</summary>
			PickPayAndGo_CreditCard,
			/// <summary>Pick, pay by transfer and go.</summary>
			PickPayAndGo_Transfer
		}

		/// <summary>Id.</summary>
		public int PaymentMethodID;
		/// <summary>Dealer.</summary>
		public int DealerID;
		/// <summary>Kind of payment.</summary>
		public enumPaymentMethod PaymentType;
		/// <summary>Name shown.</summary>
		public string PaymentMethodDescription;
		/// <summary>Instructions shown.</summary>
		public string PaymentInstructions;
		/// <summary>Highest amount allowed.</summary>
		public double PaymentCreditLimit;
	}
}
