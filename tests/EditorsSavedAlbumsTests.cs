using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
using fenvavik.iDeskAlbum;
using fenvavik.OrderModel;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using Xunit;

/// <summary>The design editors' stand-in and the saved-projects dialog. They show forms, so they run one at a time.</summary>
[Collection("Forms")]
public class EditorsSavedAlbumsTests
{
    static string NewFolder(string name)
    {
        string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "editorstests"), name);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Two pictures under folder\ORIGINAL with their catalog entries (SCREEN not yet written).</summary>
    static InfoPicture[] Pictures(string folder)
    {
        Directory.CreateDirectory(Path.Combine(folder, "ORIGINAL"));
        InfoPicture[] infos = new InfoPicture[2];
        for (int i = 0; i < 2; i++)
        {
            infos[i] = new InfoPicture();
            infos[i].Original = Path.Combine(folder, String.Format("ORIGINAL\\imx{0:D8}.jpg", i));
            infos[i].Screen = Path.Combine(folder, String.Format("SCREEN\\imx{0:D8}.jpg", i));
            infos[i].Stamp = Path.Combine(folder, String.Format("STAMP\\imx{0:D8}.png", i));
            using (Bitmap b = new Bitmap(64, 48))
                b.Save(infos[i].Original.Replace('\\', '/'), ImageFormat.Jpeg);
        }
        return infos;
    }

    static void Click(string button)
    {
        Form window = Application.OpenForms[Application.OpenForms.Count - 1];
        ((Button)window.Controls.Find(button, true)[0]).PerformClick();
        Application.DoEvents();
    }

    object state;

    void OnAlbum(object sender, iDeskAlbumStateEventArgs e) { state = e.State; }
    void OnGift(object sender, iDeskGiftStateEventArgs e) { state = e.State; }
    void OnComposer(object sender, iDeskComposerStateEventArgs e) { state = e.State; }

    [Fact]
    public void EditorsFinishWithOneJobAtItsPriceAndCancelAddsNothing()
    {
        string dir = NewFolder("editors");
        Price price = new Price();
        price.PriceFrom = 1;
        price.PriceTo = 999;
        price.PriceNumericalValue = 12.5;
        iDeskAlbumControler album = new iDeskAlbumControler(new iDeskAlbumAppearance(), new iDeskAlbumLocalization());
        album.StateChanged += new iDeskAlbumStateEventHandler(OnAlbum);
        album.Album = new Album();
        iDeskGiftControler gift = new iDeskGiftControler(new iDeskGiftAppearance(), new iDeskGiftLocalization());
        gift.StateChanged += new iDeskGiftStateEventHandler(OnGift);
        gift.Gift = new Gift();
        iDeskComposerControler composer = new iDeskComposerControler(new iDeskComposerAppearance(), new iDeskComposerLocalization());
        composer.StateChanged += new iDeskComposerStateEventHandler(OnComposer);
        composer.Composition = new Composition();
        iDeskEditorControler[] editors = new iDeskEditorControler[] { album, gift, composer };
        object[] finished = new object[] { iDeskAlbumState.Finished, iDeskGiftState.Finished, iDeskComposerState.Finished };
        object[] cancelled = new object[] { iDeskAlbumState.Cancelled, iDeskGiftState.Cancelled, iDeskComposerState.Cancelled };
        for (int i = 0; i < editors.Length; i++)
        {
            string work = Path.Combine(dir, i.ToString());
            Order order = new Order();
            order.IOFPath = Path.Combine(work, "out");
            Directory.CreateDirectory(order.IOFPath);
            order.JobList = new Job[0];
            order.FrameList = new Frame[0];
            editors[i].Order = order;
            editors[i].Catalog = Pictures(work);
            editors[i].PriceList = new Price[] { price };
            editors[i].run();
            Click("Finish");
            Assert.Equal(finished[i], state);
            Assert.Single(order.JobList);
            Assert.Equal(12.5, order.JobList[0].JobPrice);
            Assert.Equal(2, order.FrameList.Length);
            Assert.True(File.Exists(Path.Combine(order.IOFPath, order.FrameList[1].ImageID)));
            Assert.True(File.Exists(Path.Combine(work, "SCREEN/imx00000001.jpg")));
            editors[i].run();
            Click("Cancel");
            Assert.Equal(cancelled[i], state);
            Assert.Single(order.JobList);
        }
    }
}
