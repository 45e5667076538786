using System;
using System.Reflection;

namespace fenvavik.OrderModel
{
	/// <summary>
	/// A customer's order: its number, the jobs (products) and frames (pictures) it holds, who
	/// orders it and how it is paid and delivered. Saved as order.xml (saved projects) and as
	/// iof.xml (the order interchange file sent to the laboratory).
	/// </summary>
	public class Order
	{
		/// <summary>Internal order id (the database row, or the server's id online).</summary>
		public int OrderID;
		/// <summary>Order number shown to the customer; also the name of the order folders.</summary>
		public string DealerOrderNumber;
		/// <summary>Date the number was given.</summary>
		public DateTime OrderDate;
		/// <summary>Project name of a saved album order.</summary>
		public string EnvelopeName;
		/// <summary>Folder of the order's files (Orders\&lt;number&gt; and later the send folder).</summary>
		public string IOFPath;
		/// <summary>Number of jobs made so far (names the work sub-folders).</summary>
		public int NumberOfJobs;
		/// <summary>The products ordered.</summary>
		public Job[] JobList;
		/// <summary>The pictures the jobs use.</summary>
		public Frame[] FrameList;
		/// <summary>The customer.</summary>
		public Customer Customer;
		/// <summary>Internal id of the customer.</summary>
		public int CustomerID;
		/// <summary>The shop's dealer.</summary>
		public Dealer Dealer;
		/// <summary>The retail (shop) the order is made at.</summary>
		public Retail Retail;
		/// <summary>Internal id of the retail.</summary>
		public int RetailID;
		/// <summary>Activation key of the kiosk.</summary>
		public string PickPointKey;
		/// <summary>Software that made the order (1 = this kiosk).</summary>
		public int SoftwareID;
		/// <summary>Total price.</summary>
		public double OrderPriceAmount;
		/// <summary>True once the card payment is confirmed.</summary>
		public bool Paid;
		/// <summary>"PICK" (pick point), "SEND" (delivery) or "NONE".</summary>
		public string PickOrSend;
		/// <summary>Chosen payment method.</summary>
		public PaymentMethod PaymentMethod;
		/// <summary>Chosen delivery method (when PickOrSend is "SEND").</summary>
		public DeliveryMethod DeliveryMethod;
		/// <summary>Chosen pick point (when PickOrSend is "PICK").</summary>
		public PickPoint PickPoint;

		/// <summary>
		/// Empty order.
		/// </summary>
		public Order()
		{
		}

		/// <summary>
		/// Copy of an order: every member is copied; the lists are new arrays holding the same jobs
		/// and frames.
		/// </summary>
		/// <param name="order">order to copy</param>
		public Order(Order order)
		{
			foreach (FieldInfo field in typeof(Order).GetFields())
			{
				object value = field.GetValue(order);
				if (value is Array)
				{
					value = ((Array)value).Clone();
				}
				field.SetValue(this, value);
			}
		}
	}
}
