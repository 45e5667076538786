/*
 * Saves two album projects through the album editor's controller into a temporary work folder. It
 * then opens the saved-projects dialog over that folder and drives it by grid edits and button
 * clicks. SaveProject fills the shared fields project and savePath before run, because OnSaved,
 * the editor's state handler, reads them to write order.xml and album.xml. A WinForms timer
 * calling Answer replies to the modal dialogs that Duplicate and Delete open, taking the name from
 * the answer field. Each check reads back either the grid rows or the files on disk.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
using fenvavik.iDesk;
using fenvavik.iDeskAlbum;
using fenvavik.iDeskAlbum.Presentacion.Dialogos;
using fenvavik.utils;
using fenvavik.utils.Database;
using fenvavik.ODBDManager.Orders;
using fenvavik.OrderModel;
using fenvavik.ProductModel.Products;
using Xunit;

/// <summary>
/// The saved-projects dialog over projects saved from the album editor. It shows forms, so it runs one at a time.
/// </summary>
[Collection("Forms")]
public class EditorsSavedAlbumsTests
{
    static string NewFolder(string name)
    {
        // Any folder from an earlier run is removed first, because the row-count asserts need the
        // work folder to hold only the projects saved by this run.
        string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "editorstests"), name);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Two pictures under folder\ORIGINAL with their catalog entries (SCREEN not yet written).
    /// </summary>
    static InfoPicture[] Pictures(string folder)
    {
        Directory.CreateDirectory(Path.Combine(folder, "ORIGINAL"));
        InfoPicture[] infos = new InfoPicture[2];
        for (int i = 0; i < 2; i++)
        {
            infos[i] = new InfoPicture();
            // D8 pads the index to eight digits, giving imx00000000.jpg and imx00000001.jpg, the
            // names the preview assert later expects under the saved project's SCREEN folder.
            infos[i].Original = Path.Combine(folder, String.Format("ORIGINAL\\imx{0:D8}.jpg", i));
            infos[i].Screen = Path.Combine(folder, String.Format("SCREEN\\imx{0:D8}.jpg", i));
            infos[i].Stamp = Path.Combine(folder, String.Format("STAMP\\imx{0:D8}.png", i));
            // Only the original file is written. Backslashes become forward slashes so the path
            // also resolves on a platform whose separator is '/'.
            using (Bitmap b = new Bitmap(64, 48))
                b.Save(infos[i].Original.Replace('\\', '/'), ImageFormat.Jpeg);
        }
        return infos;
    }

    static void Click(string button)
    {
        // The most recently opened form is taken as the target, so each click has to leave the
        // expected window on top for the next Click call.
        Form window = Application.OpenForms[Application.OpenForms.Count - 1];
        ((Button)window.Controls.Find(button, true)[0]).PerformClick();
        Application.DoEvents();
    }

    /// <summary>
    /// Shared with OnSaved: SaveProject sets both before run, so the handler writes the order of
    /// the project that is being saved.
    /// </summary>
    Order project;
    string savePath;

    /// <summary>
    /// What the workflow does on SaveStarteded: order.xml and album.xml beside the editor's catalog.xml.
    /// </summary>
    void OnSaved(object sender, iDeskAlbumStateEventArgs e)
    {
        // Every other state change passes through untouched.
        if (e.State == iDeskAlbumState.SaveStarteded)
        {
            // order.xml is written with the same key string that LoadOrder reads it back with;
            // album.xml is written without one.
            ConfigManager.Save(Path.Combine(savePath, "order.xml"), "LEXAMI", project);
            ConfigManager.Save(Path.Combine(savePath, "album.xml"), new Album());
        }
    }

    /// <summary>
    /// A project saved from the album editor into work\(order number the database gives).
    /// </summary>
    string SaveProject(string work, AccessDatabase db, string name)
    {
        // Each call takes an available order for dealer 7, the DealerId later given to the
        // dialog's Config. Each project folder is named by its order number, so the two saves get
        // separate folders only if the numbers differ.
        project = new OrderControl(db).getAvailableOrder(7);
        string number = project.DealerOrderNumber;
        project.EnvelopeName = name;
        savePath = Path.Combine(work, number);
        Directory.CreateDirectory(savePath);
        iDeskAlbumControler album = new iDeskAlbumControler(new iDeskAlbumAppearance(), new iDeskAlbumLocalization());
        album.StateChanged += new iDeskAlbumStateEventHandler(OnSaved);
        album.Album = new Album();
        album.Order = project;
        // The pictures go in a sibling of the work folder, named pictures plus the number, so they
        // add no row to the dialog's grid.
        album.Catalog = Pictures(Path.Combine(Path.GetDirectoryName(work), "pictures" + number));
        album.SavePath = savePath;
        // run shows the editor; the Save click raises the save through StateChanged into OnSaved,
        // and Cancel then leaves the editor.
        album.run();
        Click("Save");
        Click("Cancel");
        return savePath;
    }

    /// <summary>
    /// The name that Answer types into the name dialog; set before each click that opens that
    /// dialog.
    /// </summary>
    string answer;

    /// <summary>
    /// Answers the modal dialog that is open: the name dialog with the name, a message box with Yes.
    /// </summary>
    void Answer(object sender, EventArgs e)
    {
        // This runs on every timer tick, including when no dialog is open and the top form is the
        // non-modal saved-projects window.
        Form form = Application.OpenForms[Application.OpenForms.Count - 1];
        if (form is DlgGuardarNombre)
            ((DlgGuardarNombre)form).ProjectNameText = answer;
        // Only modal forms get a DialogResult, so a tick never closes the dialog under test that
        // was opened with Show.
        if (form.Modal)
            form.DialogResult = form is DlgGuardarNombre ? DialogResult.OK : DialogResult.Yes;
    }

    static DataGridViewRow Row(DataGridView grid, string path)
    {
        // Matches on the exact path text and returns null when nothing matches, in which case
        // Select throws on the null row.
        foreach (DataGridViewRow row in grid.Rows)
            if (row.Cells["Path"].Value.ToString() == path)
                return row;
        return null;
    }

    static void Select(DataGridView grid, string path)
    {
        grid.CurrentCell = Row(grid, path).Cells["Order"];
        // The preview makes its thumbnails on a timer; Delete is enabled once they are made.
        for (int i = 0; i < 50; i++)
        {
            // 50 passes of 10 ms give the thumbnail timer about half a second, with messages
            // pumped so that its ticks can run.
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    static Order LoadOrder(string folder)
    {
        // A missing file or a wrong type fails the test here, through the load or the cast.
        return (Order)ConfigManager.Load(Path.Combine(folder, "order.xml"), "LEXAMI", typeof(Order));
    }

    [Fact]
    public void SavedProjectsListPreviewRenameDuplicateDeleteAndModify()
    {
        string data = NewFolder("saved");
        string work = Path.Combine(data, "WorkFolder");
        string orders = Path.Combine(data, "Orders");
        Directory.CreateDirectory(orders);
        string dbFile = Path.Combine(data, "iDesk.db");
        // Works on a copy of the shipped database, so the order numbers it hands out leave the
        // file in the output folder unchanged.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/iDesk.db"), dbFile);
        AccessDatabase db = new AccessDatabase("Data Source=" + dbFile);
        // The first project has an empty name and the second is named Viaje, so the rename checks
        // can tell the two apart.
        string first = SaveProject(work, db, "");
        string second = SaveProject(work, db, "Viaje");
        Config config = new Config();
        config.DealerId = 7;

        iDeskSavedAlbumsLocalization locale = new iDeskSavedAlbumsLocalization();
        locale.localeCellOrder = "Pedido";
        locale.localeProjectName = "Nombre del proyecto";
        iDeskSavedAlbums albums = new iDeskSavedAlbums(work, data, locale, null, orders, db, config, null);
        albums.Show();
        Application.DoEvents();
        DataGridView grid = albums.uGridSavedAlbums;
        Assert.Equal(2, grid.Rows.Count);
        Assert.Equal("Pedido", grid.Columns["Order"].HeaderText);
        Assert.Equal("Nombre del proyecto", grid.Columns["Name"].HeaderText);

        Select(grid, first);
        SelectPicturesViewControl preview = (SelectPicturesViewControl)albums.Controls.Find("selectedPicturesViewer", true)[0];
        // The expected paths mix the separator from Path.Combine with '/', so both sides are
        // compared after GetFullPath.
        Assert.Equal(new string[] { Path.Combine(first, "SCREEN/imx00000000.jpg"), Path.Combine(first, "SCREEN/imx00000001.jpg") },
            Array.ConvertAll(preview.Paths, new Converter<string, string>(Path.GetFullPath)));

        // The edit goes through the grid's own editing control, and EndEdit commits it. The
        // asserts then require the new name in the first project's order.xml and grid row only,
        // with the second project unchanged.
        grid.CurrentCell = Row(grid, first).Cells["Name"];
        grid.BeginEdit(true);
        grid.EditingControl.Text = "Zoo";
        grid.EndEdit();
        Application.DoEvents();
        Assert.Equal("Zoo", LoadOrder(first).EnvelopeName);
        Assert.Equal("Viaje", LoadOrder(second).EnvelopeName);
        Assert.Equal("Zoo", Row(grid, first).Cells["Name"].Value);
        Assert.Equal("Viaje", Row(grid, second).Cells["Name"].Value);

        // PerformClick on Duplicate or Delete does not return while their modal dialogs are open,
        // so this 200 ms timer answers them from the message loop.
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += new EventHandler(Answer);
        timer.Start();
        answer = "Copia de Boda";
        Select(grid, first);
        albums.btnDuplicateProject.PerformClick();
        Assert.Equal(3, grid.Rows.Count);
        string copy = null;
        Order copied = null;
        // The copy is the folder other than first whose order carries the typed name. Its folder
        // name must equal its new order number, and its catalog must point inside the copy.
        foreach (string folder in Directory.GetDirectories(work))
            if (folder != first && LoadOrder(folder).EnvelopeName == "Copia de Boda")
                copied = LoadOrder(copy = folder);
        Assert.Equal(Path.GetFileName(copy), copied.DealerOrderNumber);
        InfoPictureList catalog = (InfoPictureList)ConfigManager.Load(Path.Combine(copy, "catalog.xml"), typeof(InfoPictureList));
        Assert.StartsWith(copy, catalog.Items[0].Original);

        Select(grid, copy);
        albums.btnDeleteProject.PerformClick();
        Assert.False(Directory.Exists(copy));
        Assert.Equal(2, grid.Rows.Count);
        // Stopped before Modify, so no later tick answers anything.
        timer.Stop();

        Select(grid, first);
        // Modify must close the dialog with OK and leave the chosen project's path in
        // selectedPath.
        albums.btnModifyProject.PerformClick();
        Assert.Equal(DialogResult.OK, albums.DialogResult);
        Assert.Equal(first, albums.selectedPath);
        db.Disconnect();
    }
}
