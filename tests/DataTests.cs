/*
 * Each test works on its own copy of the shipped iDesk.db. The constructor copies it to a
 * GUID-named temp file and opens it, Dispose disconnects and deletes it, and xUnit does this once
 * per test. To show that data reached the file, and not just the open connection, a test
 * disconnects and reopens through open. The asserts check values the shipped database holds for
 * dealer 1 and rows the tests add through DealerManager and the Control classes.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using fenvavik.OrderModel;
using fenvavik.OrderManager;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.utils.Database;
using Xunit;

/// <summary>
/// The data model and database of the program (001), on a copy of the database the build makes
/// from Data/iDesk.sql.
/// </summary>
public class DataTests : IDisposable
{
	private string sFile;
	private AccessDatabase bd;

	public DataTests()
	{
		// A GUID name keeps each test's copy apart from every other.
		sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/iDesk.db"), sFile);
		bd = open();
	}

	public void Dispose()
	{
		bd.Disconnect();
		File.Delete(sFile);
	}

	// The connection string as WorkFlow3.loadBDConnection writes it.
	private AccessDatabase open()
	{
		return new AccessDatabase(String.Format("Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password={1}", sFile, "YOUR_PASSWORD"));
	}

	[Fact]
	public void DealerDataSavedOnlineIsFoundOfflineByDealerId()
	{
		Dealer shipped = DealerManager.loadDealer(1, bd);
		Assert.Equal(PaymentMethod.enumPaymentMethod.LocalPayOrCash, shipped.PaymentMethodList[0].PaymentType);
		Assert.Equal("127.0.0.1", new fenvavik.ODBDManager.Laboratories.LaboratoryControl(bd).findLaboratoryByDealerID(1).LaboratoryFtpAddress);

		Laboratory lab = new Laboratory();
		// A new laboratory 7 and dealer 5 linked to it, then one delivery method, payment method
		// and pick point for dealer 5, and retail R-3 under it.
		lab.IdLaboratory = 7; lab.LaboratoryName = "Lab 7"; lab.LaboratoryPort = 2121;
		DealerManager.saveLaboratory(lab, bd);
		Dealer dealer = new Dealer();
		dealer.DealerInternalID = 5; dealer.IdLaboratory = 7; dealer.DealerPromoURL = "http://127.0.0.1/promo";
		DealerManager.saveDealer(dealer, bd);
		DeliveryMethod delivery = new DeliveryMethod();
		delivery.DealerID = 5; delivery.DeliveryMethodID = 10; delivery.DeliveryCost = 4.5;
		DealerManager.saveDeliveryMethod(new DeliveryMethod[] { delivery }, bd);
		PaymentMethod card = new PaymentMethod();
		card.DealerID = 5; card.PaymentMethodID = 10; card.PaymentType = PaymentMethod.enumPaymentMethod.BankAccount; card.PaymentCreditLimit = 300;
		DealerManager.savePaymentMethod(new PaymentMethod[] { card }, bd);
		PickPoint pick = new PickPoint();
		pick.DealerID = 5; pick.PickPointID = 10; pick.PickPointCost = 1.5;
		DealerManager.savePickPoint(new PickPoint[] { pick }, bd);
		Retail retail = new Retail();
		retail.RetailInternalID = 3; retail.RetailKey = "R-3"; retail.DealerID = 5;
		new fenvavik.ODBDManager.Retails.RetailControl(bd).insertAccess(ref retail, false);
		// A null list (service without answer) keeps what is stored.
		DealerManager.savePaymentMethod(null, bd);
		DealerManager.savePickPoint(null, bd);
		bd.Disconnect();
		// The reads below go through a new connection, so they see only what reached the file.
		bd = open();

		Assert.Equal(2121, new fenvavik.ODBDManager.Laboratories.LaboratoryControl(bd).findLaboratoryByDealerID(5).LaboratoryPort);
		// An unknown dealer gives null rather than throwing.
		Assert.Null(new fenvavik.ODBDManager.Laboratories.LaboratoryControl(bd).findLaboratoryByDealerID(99));
		Assert.Equal("http://127.0.0.1/promo", new fenvavik.ODBDManager.Dealers.DealerControl(bd).findDealerByID(5).DealerPromoURL);
		Assert.Equal(5, new fenvavik.ODBDManager.Retails.RetailControl(bd).findRetailByID("R-3").DealerID);
		Assert.Equal(4.5, new fenvavik.ODBDManager.DeliveryMethods.DeliveryMethodControl(bd).findDeliveryMethodsByDealerID(5)[0].DeliveryCost);
		PaymentMethod[] payments = new fenvavik.ODBDManager.PaymentMethods.PaymentMethodControl(bd).findPaymentMethodsByDealerID(5);
		Assert.Equal(PaymentMethod.enumPaymentMethod.BankAccount, payments[0].PaymentType);
		Assert.Equal(300, payments[0].PaymentCreditLimit);
		Assert.Equal(1.5, new fenvavik.ODBDManager.PickPoints.PickPointControl(bd).findPickPointsByDealerID(5)[0].PickPointCost);
		// Another dealer's data stays apart.
		Assert.Equal(2, DealerManager.loadDealer(1, bd).PickPointList.Length);
		Assert.Null(DealerManager.loadDealer(99, bd));
	}

	[Fact]
	public void ProductListsAndPriceTiersComeFromTheDealersLists()
	{
		Print[] prints = new fenvavik.PRBDManager.Prints.PrintControl(bd).findAllPrintsOrderBy("PRPRINTS.PRINTWIDTH asc, PRPRINTS.PRINTHEIGHT asc");
		Assert.Equal(new string[] { "P10x15", "P13x18", "P20x30" }, Array.ConvertAll(prints, delegate(Print p) { return p.CodigoProducto; }));
		Assert.Equal(80, prints[0].NivelOptimizacion);
		fenvavik.PRBDManager.Albums.AlbumControl albums = new fenvavik.PRBDManager.Albums.AlbumControl(bd);
		Album album = albums.findAllAlbumsOrderBy("PRPRODUCTS.PRODUCTNAME", true)[0];
		Assert.Equal(2, album.iWorkType);
		Assert.Equal(@"\Albums\A2020.xml", album.Path);
		Assert.Single(new fenvavik.PRBDManager.Gifts.GiftControl(bd).findAllGiftsOrderBy("PRPRODUCTS.PRODUCTNAME", true));
		Assert.Equal("C3040", new fenvavik.PRBDManager.Compositions.CompositionControl(bd).findAllCompositionsOrderBy("PRPRODUCTS.PRODUCTNAME", true)[0].CodigoProducto);

		// An unknown product code returns null, not an empty array.
		Price[] tiers = new fenvavik.PRBDManager.Prizes.PrizeControl(bd).findPrizesByProductCode("P10x15");
		Assert.Equal(2, tiers.Length);
		Assert.Equal(49, tiers[0].PriceTo);
		Assert.Equal(0.20, tiers[1].PriceNumericalValue);
		Assert.Equal(enumBilling.UNIT, tiers[1].BillingMode);
		Assert.Null(new fenvavik.PRBDManager.Prizes.PrizeControl(bd).findPrizesByProductCode("NONE"));

		albums.markAsDownloadByProductIDAccess(album.IDProducto, true, false);
		Assert.True(albums.findAlbumByProductCode("A2020").ToDownload);
		Assert.Null(albums.findAlbumByProductCode("G-TAZA"));

		// The product lists of WorkFlow3.setProductsBDToUpdate: without a list for the dealer, no products.
		bd.BeginTransaction();
		// Products are reached only through PRDEALERLISTPRODUCTS rows linking a list to a dealer:
		// with none the album query returns null, and relinking list 1 to dealer 1 brings back the
		// three prints.
		bd.DoNonQuery("DELETE FROM PRDEALERLISTPRODUCTS");
		bd.CommitTransaction();
		Assert.Null(albums.findAllAlbumsOrderBy("PRPRODUCTS.PRODUCTNAME", true));
		bd.BeginTransaction();
		bd.DoNonQuery("INSERT INTO PRDEALERLISTPRODUCTS(IdListProduct, DealerID) VALUES(1, " + 1 + ")");
		bd.CommitTransaction();
		Assert.Equal(3, new fenvavik.PRBDManager.Prints.PrintControl(bd).findAllPrintsOrderBy("PRPRINTS.PRINTWIDTH asc").Length);
	}

	[Fact]
	public void EachAvailableOrderHasANewNumber()
	{
		fenvavik.ODBDManager.Orders.OrderControl orders = new fenvavik.ODBDManager.Orders.OrderControl(bd);
		// Each call hands out a new order, so two calls on one connection give different numbers
		// and IDs.
		Order first = orders.getAvailableOrder(1);
		Order second = orders.getAvailableOrder(1);
		// The third order comes through a new connection and still differs, so numbers are not
		// reused across connections.
		bd.Disconnect();
		bd = open();
		Order third = new fenvavik.ODBDManager.Orders.OrderControl(bd).getAvailableOrder(1);
		Assert.NotEqual(first.DealerOrderNumber, second.DealerOrderNumber);
		Assert.NotEqual(second.DealerOrderNumber, third.DealerOrderNumber);
		Assert.NotEqual(first.DealerOrderNumber, third.DealerOrderNumber);
		Assert.NotEqual(first.OrderID, second.OrderID);
	}

	[Fact]
	public void SaveIOFWritesAnOrderThatLoadsBackEqual()
	{
		Order order = new fenvavik.ODBDManager.Orders.OrderControl(bd).getAvailableOrder(1);
		// Dealer 1's first payment method and its second pick point, whose name the reload checks.
		order.Dealer = DealerManager.loadDealer(1, bd);
		order.PaymentMethod = order.Dealer.PaymentMethodList[0];
		order.PickOrSend = "PICK";
		order.PickPoint = order.Dealer.PickPointList[1];
		// Saved and loaded back, so the order carries the stored customer record.
		Customer customer = CustomerManager.loadCustomer(bd);
		customer.CustomerName = "Ana";
		CustomerManager.saveCustomer(customer, bd);
		order.Customer = CustomerManager.loadCustomer(bd);
		Assert.Equal("Ana", order.Customer.CustomerName);
		order.OrderPriceAmount = 12.5;
		Frame frame = new Frame();
		frame.FrameID = 1; frame.ImageID = "imx00000001.jpg";
		order.FrameList = new Frame[] { frame };
		Job job = new Job();
		job.LocalProductCode = "P10x15"; job.PrintsRequested = 3;
		// The job points at frame 1 through FrameInternalID, matching frame.FrameID.
		job.FramesJobList = new FramesJob[] { new FramesJob() };
		job.FramesJobList[0].FrameInternalID = 1;
		order.JobList = new Job[] { job };
		string sIOF = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "iof.xml");

		// saveIOF gets a copy made by new Order(order), and the file is read back with
		// XmlSerializer for Order.
		OrderManager.saveIOF(sIOF, new Order(order), "", false);
		Order loaded;
		using (StreamReader reader = new StreamReader(sIOF))
		{
			loaded = (Order)new XmlSerializer(typeof(Order)).Deserialize(reader);
		}
		File.Delete(sIOF);

		// Serialising both orders compares every serialised field in one assert.
		Assert.Equal(xml(order), xml(loaded));
		Assert.Equal(1, loaded.JobList[0].FramesJobList[0].FrameInternalID);
		Assert.Equal("Centro comercial", loaded.PickPoint.PickPointName);
	}

	private static string xml(Order order)
	{
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(Order)).Serialize(writer, order);
		return writer.ToString();
	}
}
