using System.IO;
using System.Xml.Serialization;
using fenvavik.OrderModel;

namespace fenvavik.OrderManager
{
	/// <summary>
	/// Writes the order files.
	/// </summary>
	public class OrderManager
	{
		/// <summary>
		/// Strips a copy of the order before it is saved as a project (order.xml): the jobs are
		/// made again when the project is opened.
		/// </summary>
		public static void purgeJobs(Order order)
		{
			order.JobList = null;
			order.NumberOfJobs = 0;
		}

		/// <summary>
		/// Writes the IOF (order interchange file, iof.xml): the order as XML.
		/// </summary>
		/// <param name="path">file to write</param>
		/// <param name="order">the order</param>
		/// <param name="cryptWord">not used (callers pass "")</param>
		/// <param name="bCrypt">not used (callers pass false)</param>
		public static void saveIOF(string path, Order order, string cryptWord, bool bCrypt)
		{
			using (StreamWriter writer = new StreamWriter(path))
			{
				new XmlSerializer(typeof(Order)).Serialize(writer, order);
			}
		}
	}
}
