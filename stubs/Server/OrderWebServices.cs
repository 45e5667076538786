// Stand-in for the maker's order web service: dealer, retails, delivery/payment/pick-up choices and
// new order numbers from the stand-in server's data file (ServerData.xml); no HTTP. It knows no
// activation key: validateIdentificationKey always answers with no pick points (key refused).
using System;
using fenvavik.OrderModel;
using fenvavik.Server;

namespace fenvavik.OrderWebServices
{
	/// <summary>
	/// Client of the order service.
	/// </summary>
	public class OrderWebServices
	{
		private string m_sUrl;

		/// <summary>
		/// Client of the service at the given address.
		/// </summary>
		public OrderWebServices(string url)
		{
			m_sUrl = url;
		}

		/// <summary>
		/// The dealer with its delivery, payment and pick-up choices.
		/// </summary>
		public Dealer getDealerInfo(uint dealerId)
		{
			return ServerData.Load().Dealer;
		}

		/// <summary>
		/// The retail with this key, or null.
		/// </summary>
		public Retail getRetailByDealerID(string retailKey, int dealerId)
		{
			Retail[] aRetails = ServerData.Load().Retails;
			for (int i = 0; aRetails != null && i < aRetails.Length; i++)
				if (aRetails[i].RetailKey == retailKey)
					return aRetails[i];
			return null;
		}

		/// <summary>
		/// The dealer's delivery methods.
		/// </summary>
		public DeliveryMethod[] getDealerSoftDeliveryMethod(uint dealerId)
		{
			return ServerData.Load().Dealer.DeliveryMethodList;
		}

		/// <summary>
		/// The dealer's payment methods.
		/// </summary>
		public PaymentMethod[] getDealerSoftPaymentMethod(uint dealerId)
		{
			return ServerData.Load().Dealer.PaymentMethodList;
		}

		/// <summary>
		/// The dealer's pick points.
		/// </summary>
		public PickPoint[] getDealerSoftPickPoint(uint dealerId)
		{
			return ServerData.Load().Dealer.PickPointList;
		}

		/// <summary>
		/// Checks an activation key; a valid key gives the kiosk's pick points. This server holds no
		/// key, so every key is refused: no pick points.
		/// </summary>
		public bool validateIdentificationKey(string key, int dealerId, out PickPoint[] pickPoints)
		{
			pickPoints = new PickPoint[0];
			return false;
		}

		/// <summary>
		/// A new order id and number, one more than the last one given out.
		/// </summary>
		public Order getAvaliableOrder(uint dealerId)
		{
			ServerData oData = ServerData.Load();
			oData.LastOrderID++;
			oData.Save();

			Order oOrder = new Order();
			oOrder.OrderID = oData.LastOrderID;
			oOrder.DealerOrderNumber = oData.LastOrderID.ToString();
			oOrder.OrderDate = DateTime.Now;
			return oOrder;
		}
	}
}
