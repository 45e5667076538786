namespace fenvavik.utils.SendOrder
{
	/// <summary>
	/// An order has been sent (ok) or could not be sent.
	/// </summary>
	public delegate void OrderSended(bool ok, string dealerOrderNumber);

	/// <summary>
	/// The sending of an order starts.
	/// </summary>
	public delegate void OrderSending(string dealerOrderNumber);
}
