// Stand-in for the maker's back-end web services (management, order, updater, customer): the
// server's data, kept in ServerData.xml beside the program (copied to its output folder). The
// service classes of this folder answer from it; the order numbers it gives out are saved back.
using System;
using System.IO;
using System.Xml.Serialization;
using fenvavik.OrderModel;

namespace fenvavik.Server
{
	/// <summary>
	/// What the stand-in server knows: the kiosk's settings, its laboratory, dealer, retails,
	/// customers, the newest program version and the last order it numbered.
	/// </summary>
	public class ServerData
	{
		public int LastOrderID;
		public string[] OrderStatus = new string[0];
		public fenvavik.ManagementWebServices.ManagementService.IDeskConfig IDeskConfig;
		public Laboratory Laboratory;
		public Dealer Dealer;
		public Retail[] Retails;
		public Customer[] Customers;
		public string Application = "";
		public string LatestVersion = "";
		public bool MandatoryUpdate;
		public fenvavik.UpdaterWebServices.UpdaterService.Version Update;

		/// <summary>
		/// The data file, beside the program.
		/// </summary>
		public static string FileName
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml"); }
		}

		/// <summary>
		/// Reads the data file.
		/// </summary>
		public static ServerData Load()
		{
			using (FileStream oStream = File.OpenRead(FileName))
				return (ServerData)new XmlSerializer(typeof(ServerData)).Deserialize(oStream);
		}

		/// <summary>
		/// Writes the data file.
		/// </summary>
		public void Save()
		{
			using (FileStream oStream = File.Create(FileName))
				new XmlSerializer(typeof(ServerData)).Serialize(oStream, this);
		}

		/// <summary>
		/// The customer with this login, or null.
		/// </summary>
		public Customer FindCustomer(string login)
		{
			for (int i = 0; Customers != null && i < Customers.Length; i++)
				if (Customers[i].CustomerLogin == login)
					return Customers[i];
			return null;
		}
	}
}
