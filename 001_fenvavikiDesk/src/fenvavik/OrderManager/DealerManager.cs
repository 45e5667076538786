using System.Collections;
using fenvavik.OrderModel;
using fenvavik.utils.Database;
using fenvavik.ODBDManager.Dealers;
using fenvavik.ODBDManager.DeliveryMethods;
using fenvavik.ODBDManager.PaymentMethods;
using fenvavik.ODBDManager.PickPoints;

namespace fenvavik.OrderManager
{
	/// <summary>
	/// Stores in the database the laboratory and dealer data the services give, so that the kiosk
	/// can start without connection, and loads the dealer back.
	/// </summary>
	public class DealerManager
	{
		/// <summary>
		/// Stores the laboratory (replacing the one with its id).
		/// </summary>
		public static void saveLaboratory(Laboratory laboratory, AccessDatabase bd)
		{
			RowMapper.Save(bd, "ODLABORATORIES", laboratory);
		}

		/// <summary>
		/// Stores the dealer (replacing the one with its id); its lists are stored by the other
		/// save methods.
		/// </summary>
		public static void saveDealer(Dealer dealer, AccessDatabase bd)
		{
			RowMapper.Save(bd, "ODDEALERS", dealer);
		}

		/// <summary>
		/// Replaces the delivery methods of their dealers; nothing when the list is null.
		/// </summary>
		public static void saveDeliveryMethod(DeliveryMethod[] list, AccessDatabase bd)
		{
			saveList(list, "ODDELIVERYMETHODS", bd);
		}

		/// <summary>
		/// Replaces the payment methods of their dealers; nothing when the list is null.
		/// </summary>
		public static void savePaymentMethod(PaymentMethod[] list, AccessDatabase bd)
		{
			saveList(list, "ODPAYMENTMETHODS", bd);
		}

		/// <summary>
		/// Replaces the pick points of their dealers; nothing when the list is null.
		/// </summary>
		public static void savePickPoint(PickPoint[] list, AccessDatabase bd)
		{
			saveList(list, "ODPICKPOINTS", bd);
		}

		/// <summary>
		/// The dealer with its delivery methods, payment methods and pick points (empty lists when
		/// it has none); null when the dealer is not stored.
		/// </summary>
		public static Dealer loadDealer(long dealerId, AccessDatabase bd)
		{
			Dealer dealer = new DealerControl(bd).findDealerByID(dealerId);
			if (dealer != null)
			{
				dealer.DeliveryMethodList = new DeliveryMethodControl(bd).findDeliveryMethodsByDealerID(dealerId);
				dealer.PaymentMethodList = new PaymentMethodControl(bd).findPaymentMethodsByDealerID(dealerId);
				dealer.PickPointList = new PickPointControl(bd).findPickPointsByDealerID(dealerId);
			}
			return dealer;
		}

		/// <summary>
		/// Deletes the rows of the dealers in the list and stores the list, in one transaction.
		/// </summary>
		private static void saveList(IList list, string table, AccessDatabase bd)
		{
			if (list == null)
			{
				return;
			}
			bd.BeginTransaction();
			foreach (object item in list)
			{
				bd.DoNonQuery(string.Format("DELETE FROM {0} WHERE DealerID = ?", table), item.GetType().GetField("DealerID").GetValue(item));
			}
			foreach (object item in list)
			{
				RowMapper.Save(bd, table, item);
			}
			bd.CommitTransaction();
		}
	}
}
