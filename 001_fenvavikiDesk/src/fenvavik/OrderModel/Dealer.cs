namespace fenvavik.OrderModel
{
	/// <summary>
	/// The shop's dealer (the laboratory's client the kiosk works for) with its delivery, payment
	/// and pick-up choices.
	/// </summary>
	public class Dealer
	{
		public int DealerInternalID;
		public int IdLaboratory;
		public string DealerName;
		public string DealerPromoURL;
		public DeliveryMethod[] DeliveryMethodList;
		public PaymentMethod[] PaymentMethodList;
		public PickPoint[] PickPointList;
	}
}
