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
		public int OrderID;
		public string DealerOrderNumber;
		public DateTime OrderDate;
		public string EnvelopeName;
		public string IOFPath;
		public int NumberOfJobs;
		public Job[] JobList;
		public Frame[] FrameList;
		public Customer Customer;
		public int CustomerID;
		public Dealer Dealer;
		public Retail Retail;
		public int RetailID;
		public string PickPointKey;
		public int SoftwareID;
		public double OrderPriceAmount;
		public bool Paid;
		public string PickOrSend;
		public PaymentMethod PaymentMethod;
		public DeliveryMethod DeliveryMethod;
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
