using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using fenvavik.iDesk;
using fenvavik.iDeskAlbum;
using fenvavik.OrderModel;
using fenvavik.ProductModel.Products;
using fenvavik.utils;
using Xunit;

/// <summary>
/// Album, gift and composition orders through WorkFlow3 (child processes, WorkFlowHarness):
/// module choice, pictures, product, the editor, more products, cart, summary and the order
/// registered; and a saved album project reopened in the editor.
/// </summary>
public class OrderEditorsFlowTests
{
	[Fact]
	public void AlbumGiftAndCompositionOrdersGoThroughTheEditor() { WorkFlowHarness.Run("OrderEditorsFlowTests.Products"); }

	[Fact]
	public void SavedAlbumIsReopenedInTheEditor() { WorkFlowHarness.Run("OrderEditorsFlowTests.Saved"); }

	private static string Data(string name)
	{
		return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), name);
	}

	private static readonly string[] SHIPPED = { Data("Config/config.xml"), Data("iDesk.db") };

	/// <summary>
	/// Keeps the shipped config.xml and iDesk.db (Stop puts them back).
	/// </summary>
	private static WorkFlowHarness Keep()
	{
		foreach (string sFile in SHIPPED)
			File.Copy(sFile, sFile + ".h11c", true);
		return new WorkFlowHarness();
	}

	/// <summary>
	/// Ends the workflow and puts the shipped files back.
	/// </summary>
	private static void Stop(WorkFlowHarness h)
	{
		try
		{
			h.Stop();
		}
		finally
		{
			foreach (string sFile in SHIPPED)
			{
				File.Copy(sFile + ".h11c", sFile, true);
				File.Delete(sFile + ".h11c");
			}
		}
	}

	/// <summary>
	/// Others on module choice, two pictures chosen in the folder screen, continue.
	/// </summary>
	private static void ChoosePictures(WorkFlowHarness h)
	{
		string sFolder = Path.Combine(Path.GetTempPath(), "OrderEditorsFlowTests");
		Directory.CreateDirectory(sFolder);
		for (int i = 0; i < 2; i++)
			using (Bitmap b = new Bitmap(300, 200))
				b.Save(Path.Combine(sFolder, String.Format("foto{0}.jpg", i)), ImageFormat.Jpeg);
		WorkFlowHarness.Raise(h.Get("oSelectModuleControl"), "OthersButtonClick", null, EventArgs.Empty);
		Control oFolder = (Control)h.Get("oSelectFolderControl");
		Assert.True(oFolder.Visible);
		((fenvavik.SelectFolder.SelectFolderController)oFolder).InitialPath = sFolder;
		SelectPicturesViewControl oPictures = (SelectPicturesViewControl)oFolder.Controls.Find("pictures", true)[0];
		oPictures.SetSelected(0, true);
		oPictures.SetSelected(1, true);
		WorkFlowHarness.Raise(oFolder, "OnRight1Click", oFolder, EventArgs.Empty);
	}

	/// <summary>
	/// Chooses the product of the type in the product tree and clicks continue.
	/// </summary>
	private static Product ChooseProduct(WorkFlowHarness h, Type type)
	{
		Control oProducts = (Control)h.Get("oSelectProductControl");
		Assert.True(oProducts.Visible);
		TreeView oTree = (TreeView)oProducts.Controls.Find("tree", true)[0];
		foreach (TreeNode oGroup in oTree.Nodes)
			foreach (TreeNode oNode in oGroup.Nodes)
				if (type.IsInstanceOfType(oNode.Tag))
					oTree.SelectedNode = oNode;
		((Button)oProducts.Controls.Find("btnRight1", true)[0]).PerformClick();
		WorkFlowHarness.Pump(200);
		return (Product)oTree.SelectedNode.Tag;
	}

	/// <summary>
	/// Clicks a button of the editor window that is open.
	/// </summary>
	private static void Editor(string button)
	{
		Form oEditor = Application.OpenForms[Application.OpenForms.Count - 1];
		Assert.False(oEditor is iDeskForm);
		((Button)oEditor.Controls.Find(button, true)[0]).PerformClick();
		WorkFlowHarness.Pump(200);
	}

	/// <summary>
	/// For each of album, gift and composition: pictures, product, the editor; Cancel goes back
	/// to the product tree, Finish to more products with the product's line; finish, the cart
	/// with the customer and cash, the summary, and the summary's finish registers the order
	/// with iof.xml in Orders\n.
	/// </summary>
	public static void Products()
	{
		WorkFlowHarness h = Keep();
		try
		{
			h.Start();
			// An offline kiosk, with or without a network on this machine.
			h.Set("bInternet", false);
			foreach (Type tProduct in new Type[] { typeof(Album), typeof(Gift), typeof(Composition) })
			{
				ChoosePictures(h);
				ChooseProduct(h, tProduct);
				Assert.False(((Form)h.Get("myForm")).Visible);
				Editor("Cancel");
				Assert.True(((Control)h.Get("oSelectProductControl")).Visible);
				Product oProduct = ChooseProduct(h, tProduct);
				Editor("Finish");
				Order oOrder = (Order)h.Get("myOrder");
				Control oMore = (Control)h.Get("oMoreProductsController");
				Assert.True(oMore.Visible);
				ListView oLines = (ListView)oMore.Controls[3];
				Assert.Equal(1, oLines.Items.Count);
				Assert.Equal(oProduct.CodigoProducto, oOrder.JobList[0].LocalProductCode);
				Assert.Equal(oProduct.ProductName, oLines.Items[0].SubItems[1].Text);

				WorkFlowHarness.Raise(oMore, "FinishClick", oMore, EventArgs.Empty);
				Control oCart = (Control)h.Get("oCartControl");
				Assert.True(oCart.Visible);
				int iField = 0;
				foreach (Control oTab in oCart.Controls[3].Controls)
					foreach (Control oBox in oTab.Controls)
						if (oBox is TextBox && iField++ < 3)
							oBox.Text = "Ana" + iField;
				WorkFlowHarness.Raise(oCart, "ButtonRight1Click", oCart, EventArgs.Empty);
				Control oSummary = (Control)h.Get("oSummaryControl");
				Assert.True(oSummary.Visible);
				WorkFlowHarness.Raise(oSummary, "ButtonRight1", oSummary, EventArgs.Empty);
				WorkFlowHarness.Pump(500);
				Assert.Contains(oProduct.CodigoProducto, File.ReadAllText(Data("Orders/" + oOrder.DealerOrderNumber + "/iof.xml")));
				Assert.True(((Control)h.Get("oSelectModuleControl")).Visible);
			}
		}
		finally
		{
			Stop(h);
		}
	}

	private static string m_sProject;

	/// <summary>
	/// Chooses the row of the saved project (m_sProject, its order number) in the saved projects
	/// dialog and clicks Modify; closes the dialog when there is no such row.
	/// </summary>
	private static void Modify(object sender, EventArgs e)
	{
		foreach (Form oForm in Application.OpenForms)
		{
			iDeskSavedAlbums oAlbums = oForm as iDeskSavedAlbums;
			if (oAlbums == null || !oAlbums.Visible)
				continue;
			((Timer)sender).Stop();
			foreach (DataGridViewRow oRow in oAlbums.uGridSavedAlbums.Rows)
				if (oRow.Cells["Path"].Value.ToString().EndsWith(m_sProject))
				{
					oAlbums.uGridSavedAlbums.CurrentCell = oRow.Cells["Order"];
					oAlbums.btnModifyProject.PerformClick();
				}
			oAlbums.Close();
			return;
		}
	}

	/// <summary>
	/// An album saved from the editor and left (Cancel); back to module choice, open project,
	/// Modify on its row: the album editor starts on the saved project and its pictures.
	/// </summary>
	public static void Saved()
	{
		WorkFlowHarness h = Keep();
		try
		{
			h.Start();
			ChoosePictures(h);
			ChooseProduct(h, typeof(Album));
			Editor("Save");
			Editor("Cancel");
			Order oOrder = (Order)h.Get("myOrder");
			m_sProject = oOrder.DealerOrderNumber;
			WorkFlowHarness.Raise(h.Get("oSelectProductControl"), "ClickButtonRight2", null, EventArgs.Empty);
			WorkFlowHarness.Raise(h.Get("oSelectFolderControl"), "OnRight2Click", null, EventArgs.Empty);
			Control oModule = (Control)h.Get("oSelectModuleControl");
			Assert.True(oModule.Visible);

			Timer oTimer = new Timer();
			oTimer.Interval = 300;
			oTimer.Tick += new EventHandler(Modify);
			oTimer.Start();
			WorkFlowHarness.Raise(oModule, "OpenAlbumClick", oModule, EventArgs.Empty);
			WorkFlowHarness.Pump(200);
			iDeskAlbumControler oEditor = (iDeskAlbumControler)h.Get("oAlbumControl");
			Assert.EndsWith(m_sProject, oEditor.LoadPath);
			Assert.Equal(2, oEditor.Catalog.Length);
			Assert.Equal(oOrder.DealerOrderNumber, ((Order)h.Get("myOrder")).DealerOrderNumber);
			Editor("Finish");
			Assert.True(((Control)h.Get("oMoreProductsController")).Visible);
			Assert.Equal("A2020", ((Order)h.Get("myOrder")).JobList[0].LocalProductCode);
		}
		finally
		{
			Stop(h);
		}
	}
}
