namespace fenvavik.OrderModel
{
	/// <summary>
	/// The shop's dealer (the laboratory's client the kiosk works for) with its delivery, payment
	/// and pick-up choices.
	/// </summary>
	public class Dealer
	{
		/// <summary>Dealer id (the configuration's DealerId).</summary>
		public int DealerInternalID;
		/// <summary>Laboratory of the dealer.</summary>
		public int IdLaboratory;
		/// <summary>Name.</summary>
		public string DealerName;
		/// <summary>Promotion page shown at the start.</summary>
		public string DealerPromoURL;
		/// <summary>Delivery methods.</summary>
		public DeliveryMethod[] DeliveryMethodList;
		/// <summary>Payment methods.</summary>
		public PaymentMethod[] PaymentMethodList;
		/// <summary>Pick points.</summary>
		public PickPoint[] PickPointList;
	}
}
