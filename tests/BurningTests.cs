/*
 * Drives the burning code end to end against drive folders under a fresh temporary root, which the
 * constructor points Burner.DrivesRoot at and Dispose removes. Each test calls StartUser before a
 * call that shows a modal dialog and StopUser after it returns. The Windows Forms timer only ticks
 * while a message loop runs, so it acts inside that dialog's loop. OnTick passes each visible,
 * unanswered form to a handler chosen by the form's kind and by the mode string. The handlers
 * record what they saw in messages, discs and optionsText for the asserts, while the job tests
 * wait on jobDone, which OnJobDone sets.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using fenvavik.Burning;
using FoxBurnerNet;
using GardeRio;
using GardeRio.Forms;
using Xunit;

/// <summary>
/// The burning part on the stand-in burner: drives E and F are folders under a temporary root.
/// The modal dialogs are driven by a timer that plays the user: it clicks the dialog's buttons,
/// and at each "insert a disc" box takes the burned disc out and puts a blank one in.
/// </summary>
public class BurningTests : IDisposable
{
    /// <summary>
    /// Lets Answer be posted with BeginInvoke, so the result is set after the current tick returns,
    /// on the form's own thread.
    /// </summary>
    private delegate void SetResult(Form form, DialogResult result);

    private string work;
    private BurnFoldersLocalization loc = new BurnFoldersLocalization();
    private System.Windows.Forms.Timer timer;
    /// <summary>
    /// After this moment every visible, unanswered form is cancelled, so a dialog no handler
    /// recognises cannot block a test for much longer than 90 seconds.
    /// </summary>
    private DateTime deadline;
    /// <summary>
    /// Chooses the answers: "burn" ticks the data box, "cancel" refuses disc prompts and backs out
    /// of the options, and "ok" confirms the device list; other values act only by failing those
    /// comparisons.
    /// </summary>
    private string mode;
    /// <summary>
    /// The options form is never added to answered, so it is seen on every tick; step keeps each of
    /// its clicks to once: 0 before Burn, 1 after it, 2 once cancelled.
    /// </summary>
    private int step;
    private string blankType = "CD-R";
    private string letterToPick;
    /// <summary>
    /// Forms already handled, so a box whose close is still queued through BeginInvoke is not
    /// answered twice; StartUser does not clear it, nor messages or discs.
    /// </summary>
    private ArrayList answered = new ArrayList();
    private ArrayList messages = new ArrayList();
    /// <summary>
    /// Listings of each burned disc taken out of E at a prompt; the last disc stays in the drive
    /// and the test adds it.
    /// </summary>
    private ArrayList discs = new ArrayList();
    private string optionsText;
    /// <summary>
    /// Tests Reset this before each new job, so an earlier Set cannot satisfy WaitOne at once.
    /// </summary>
    private ManualResetEvent jobDone = new ManualResetEvent(false);
    private JobDoneEventArgs jobResult;
    private Burn waiting;

    public BurningTests()
    {
        // xUnit builds a new instance for each test, so each test gets its own GUID-named root and
        // its own Dispose.
        work = Path.Combine(Path.GetTempPath(), "burning-" + Guid.NewGuid().ToString("N"));
        // DrivesRoot is static and set before Drive asks Burner for the E and F paths.
        Burner.DrivesRoot = Path.Combine(work, "drives");
        Directory.CreateDirectory(Drive("E"));
        Directory.CreateDirectory(Drive("F"));
    }

    public void Dispose()
    {
        Directory.Delete(work, true);
    }

    private static string Drive(string letter)
    {
        return Burner.GetDrivePath(letter);
    }

    /// <summary>
    /// MakeFolder("a", 400, 100) gives a/0.jpg of 400 zero bytes and a/1.jpg of 100; with no sizes
    /// the folder stays empty, and name may hold a subpath.
    /// </summary>
    private string MakeFolder(string name, params int[] sizes)
    {
        string path = Path.Combine(work, name);
        Directory.CreateDirectory(path);
        for (int i = 0; i < sizes.Length; i++)
        {
            File.WriteAllBytes(Path.Combine(path, String.Format("{0}.jpg", i)), new byte[sizes[i]]);
        }
        return path;
    }

    // Files under path, relative to it, sorted and joined by '|'; skip drops that many leading folders.
    private static string Listing(string path, int skip)
    {
        ArrayList files = new ArrayList();
        foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
        {
            // Drops path and its separator, then joins the parts from index skip on with '/': for
            // file path/x/a/0.jpg, skip 1 gives a/0.jpg; a skip beyond the part count throws.
            string[] parts = file.Substring(path.Length + 1).Split(Path.DirectorySeparatorChar);
            files.Add(String.Join("/", parts, skip, parts.Length - skip));
        }
        // Sorting removes the file system's order, which is why a disc holding c and b lists b
        // first.
        files.Sort();
        return String.Join("|", (string[])files.ToArray(typeof(string)));
    }

    #region The user at the dialogs
    /// <summary>
    /// The timer belongs to the calling thread, so it must start before the blocking dialog call on
    /// that thread.
    /// </summary>
    private void StartUser(string userMode)
    {
        mode = userMode;
        step = 0;
        deadline = DateTime.Now.AddSeconds(90);
        timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += new EventHandler(OnTick);
        timer.Start();
    }

    private void StopUser()
    {
        timer.Stop();
        timer.Dispose();
    }

    private void OnTick(object sender, EventArgs e)
    {
        // Copied because handlers click, open and close forms, which changes Application.OpenForms
        // during the loop.
        ArrayList forms = new ArrayList(Application.OpenForms);
        foreach (Form form in forms)
        {
            // A form whose type has the non-public instance field msgbox_text is treated as a
            // message box, and the field's value as its text; for other forms GetField gives null.
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (!form.Visible || answered.Contains(form))
                continue;
            // The form is not added to answered here, so if it stays open it is cancelled again,
            // and "timeout" logged again, on later ticks.
            if (DateTime.Now > deadline)
            {
                messages.Add("timeout");
                form.BeginInvoke(new SetResult(Answer), new object[] { form, DialogResult.Cancel });
            }
            else if (text != null)
                OnMessage(form, (string)text.GetValue(form));
            else if (form is BurnOptions)
                OnBurnOptions((BurnOptions)form);
            else if (form is Form2)
                OnListDevices((Form2)form);
            else if (form is WaitForm)
            {
                // The user picks drive E and puts a blank disc in.
                answered.Add(form);
                // waiting is assigned only by the WaitController test; the unit is chosen before
                // the disc goes in.
                waiting.SetActiveUnit("E");
                Burner.InsertDisc("E", blankType);
            }
        }
    }

    private static void Answer(Form form, DialogResult result)
    {
        // Setting DialogResult on a form shown with ShowDialog ends its modal loop, and ShowDialog
        // returns this value.
        form.DialogResult = result;
    }

    /// <summary>
    /// The burn-done text gets OK; a no-disc or no-blank prompt outside cancel mode gets Retry
    /// after a disc swap; anything else gets Cancel.
    /// </summary>
    private void OnMessage(Form box, string text)
    {
        answered.Add(box);
        messages.Add(text);
        DialogResult result = DialogResult.Cancel;
        if (text == loc.LocaleBurnOK)
            result = DialogResult.OK;
        else if (mode != "cancel" && (text.StartsWith(loc.LocaleNoDisk.Substring(0, 20)) || text.StartsWith(loc.LocaleNoBlank.Substring(0, 20))))
        {
            // The user takes the burned disc out and puts a blank one in.
            if (Directory.GetFiles(Drive("E"), "*", SearchOption.AllDirectories).Length > 0)
                discs.Add(Listing(Drive("E"), 1));
            Burner.InsertDisc("E", blankType);
            result = DialogResult.Retry;
        }
        box.BeginInvoke(new SetResult(Answer), new object[] { box, result });
    }

    private void OnBurnOptions(BurnOptions bo)
    {
        if (step == 0)
        {
            // The count is how many media CDDVD offers: "; 2" for the split test, "; 1" when the
            // orders exceed MaxCD.
            optionsText = String.Format("{0}; {1}", bo.numeroCDs.Text, bo.CDDVD.Items.Count);
            bo.checkData.Checked = mode == "burn";
            // Ticked only where the form shows the box, as with ShowDeleteAfterBurn.
            bo.checkBorrarTrasProcesar.Checked = bo.checkBorrarTrasProcesar.Visible;
            bo.btnBurn.PerformClick();
            step = 1;
        }
        else if (step == 1 && mode == "cancel" && messages.Count > 0 && bo.btnBurn.Enabled)
        {
            // Back at the options after the wait for a disc was cancelled.
            bo.btnCancel.PerformClick();
            bo.Close();
            step = 2;
        }
    }

    private void OnListDevices(Form2 form)
    {
        // DeviceList and the buttons are private Form2 fields read by reflection; a missing name
        // makes GetField return null and the next call throw.
        ListView list = (ListView)typeof(Form2).GetField("DeviceList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        foreach (ListViewItem item in list.Items)
        {
            item.Selected = item.Text.StartsWith(letterToPick);
        }
        // closeWin leaves without confirming, which the device-list test expects to keep the
        // active unit.
        string button = mode == "ok" ? "Button1" : "closeWin";
        answered.Add(form);
        ((Button)typeof(Form2).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
    }
    #endregion

    [Fact]
    public void BurnControllerSplitsFoldersOverDiscsBurnsAndChecksThem()
    {
        // The second disc holds two orders, which the disc does not list in the orders' order;
        // the first order has a subfolder.
        string[] folders = { MakeFolder("a", 400, 100), MakeFolder("c", 100, 200), MakeFolder("b", 250) };
        MakeFolder(Path.Combine("a", "sub"), 100);
        // a holds 400+100 plus sub's 100, 600 bytes; c 300; b 250. Under MaxCD 700, a fills disc
        // one (a with c would be 900) and c with b make disc two at 550; the 1150 bytes need 2 CDs
        // or one DVD under MaxDVD 2000.
        BurnConfig config = new BurnConfig();
        config.MaxCD = 700;
        config.MaxDVD = 2000;
        BurnController controller = new BurnController(folders, config, loc, BurnControllerOptions.CloseControl, false);

        StartUser("burn");
        DialogResult result = controller.StartBurn();
        StopUser();

        Assert.Equal("Se grabarán 3 pedidos en 2 CDs o 1 DVDs; 2", optionsText);
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal(loc.LocaleBurnOK, messages[messages.Count - 1]);
        // The final disc stays in E with no further prompt; the first was recorded at the second
        // prompt.
        discs.Add(Listing(Drive("E"), 1));
        Assert.Equal(new string[] { "a/0.jpg|a/1.jpg|a/sub/0.jpg", "b/0.jpg|c/0.jpg|c/1.jpg" }, discs.ToArray(typeof(string)));
    }

    [Fact]
    public void BurnControllerCancelledWhileWaitingForADiscBurnsNothing()
    {
        // No disc is inserted, so the first prompt asks for one and cancel mode refuses it.
        BurnController controller = new BurnController(new string[] { MakeFolder("a", 100) }, loc, BurnControllerOptions.CloseControl, false);

        StartUser("cancel");
        DialogResult result = controller.StartBurn();
        StopUser();

        Assert.Equal(DialogResult.Abort, result);
        Assert.Equal(new object[] { String.Format(loc.LocaleNoDisk, "CDR") }, messages.ToArray());
        Assert.Empty(Directory.GetFileSystemEntries(Drive("E")));
    }

    [Fact]
    public void BurnControllerRefusesWhatItCannotBurn()
    {
        string big = MakeFolder("big");
        using (FileStream file = new FileStream(Path.Combine(big, "0.jpg"), FileMode.Create))
        {
            // SetLength gives a 5,000,000,000-byte file without writing its bytes; the constructor
            // throws before any dialog.
            file.SetLength(5000000000L);
        }
        Exception tooBig = Assert.Throws<Exception>(delegate { new BurnController(new string[] { big }, loc, BurnControllerOptions.CloseControl, false); });
        Assert.Equal(loc.LocaleTooBigForCD, tooBig.Message);

        // Pointing the static DrivesRoot at an empty folder leaves no drive to find; the next
        // test's constructor sets it again.
        Burner.DrivesRoot = MakeFolder("noDrives");
        Exception noBurner = Assert.Throws<Exception>(delegate { new BurnController(new string[] { MakeFolder("a", 100) }, loc, BurnControllerOptions.CloseControl, false); });
        Assert.Equal("No hay ninguna grabadora disponible", noBurner.Message);
    }

    [Fact]
    public void BurnControllerBurnsADirectoryTreeOnOneDisc()
    {
        string tree = MakeFolder("tree", 100);
        MakeFolder(Path.Combine("tree", "sub"), 200);
        MakeFolder(Path.Combine(Path.Combine("tree", "sub"), "deeper"), 50);
        // tree holds 100 + 200 + 50 = 350 bytes, over MaxCD 300.
        BurnConfig config = new BurnConfig();
        config.MaxCD = 300;
        // Bigger than a CD: only DVD is offered.
        BurnController controller = new BurnController(tree, "Pedido 12", loc, BurnControllerOptions.CloseControl, config, false);
        // A disc already in E means no prompt, so the burn-done text is the only message.
        Burner.InsertDisc("E", "DVD+RW");

        StartUser("image");
        DialogResult result = controller.StartBurn();
        StopUser();

        Assert.Equal(DialogResult.OK, result);
        Assert.EndsWith("; 1", optionsText);
        Assert.Equal(new object[] { loc.LocaleBurnOK }, messages.ToArray());
        // Skip 0: the tree's contents sit at the disc's root.
        Assert.Equal("0.jpg|sub/0.jpg|sub/deeper/0.jpg", Listing(Drive("E"), 0));
    }

    [Fact]
    public void BurnControllerKeepsTheFolderWhenTheBurnFails()
    {
        string tree = MakeFolder("tree", 100, 200);
        // ShowDeleteAfterBurn shows the delete box, so OnBurnOptions ticks it; the folder must
        // still survive.
        BurnController controller = new BurnController(tree, "Pedido 13", loc, BurnControllerOptions.ShowDeleteAfterBurn, false);
        Burner.InsertDisc("E", "CD-R");
        // A file taken away after the disc was compiled: the burn call throws.
        File.Delete(Path.Combine(tree, "1.jpg"));

        StartUser("delete");
        DialogResult result = controller.StartBurn();
        StopUser();

        Assert.Equal(DialogResult.None, result);
        Assert.Equal("0.jpg", Listing(tree, 0));
    }

    private void OnJobDone(object sender, JobDoneEventArgs e)
    {
        // The args are stored before Set, so a test woken by WaitOne reads this job's result.
        jobResult = e;
        jobDone.Set();
    }

    [Fact]
    public void BurnWritesAFolderAndErasesTheDisc()
    {
        Burn burn = new GardeRio.Program().CreateInstanceBurner();
        burn.WriteDone += new WriteDoneHandler(OnJobDone);
        burn.EraseDone += new EraseDoneHandler(OnJobDone);
        string folder = MakeFolder("order", 100, 200);
        MakeFolder(Path.Combine("order", "sub"), 300);

        // Lower-case "f" finds unit F, so the letter match ignores case.
        Assert.Equal("F", burn.SetActiveUnit("f").Letter);
        Burner.InsertDisc("F", "DVD+RW");
        // BurnCD returns before the job ends; WaitOne waits up to 10 s for WriteDone.
        Assert.True(burn.BurnCD("Pedido 7", folder));
        Assert.True(jobDone.WaitOne(10000));
        Assert.False(jobResult.Error, jobResult.ErrorText);
        Assert.Equal("0.jpg|1.jpg|sub/0.jpg", Listing(Drive("F"), 0));

        // The stand-in ejects after a burn; the tray is shut again before the erase.
        Assert.False(burn.IsCDReady());
        Assert.True(burn.CloseCDROM());
        Assert.True(burn.IsCDReady());
        jobDone.Reset();
        burn.EraseDisc();
        Assert.True(jobDone.WaitOne(10000));
        Assert.False(jobResult.Error, jobResult.ErrorText);
        Assert.Empty(Directory.GetFileSystemEntries(Drive("F")));

        // A CD-R cannot be erased; the next burn starts with no error.
        Burner.InsertDisc("F", "CD-R");
        jobDone.Reset();
        burn.EraseDisc();
        Assert.True(jobDone.WaitOne(10000));
        // A CD-R erase reports failure through EraseDone rather than by throwing from EraseDisc.
        Assert.True(jobResult.Error);
        jobDone.Reset();
        Assert.True(burn.BurnCD("Pedido 8", folder));
        Assert.True(jobDone.WaitOne(10000));
        Assert.False(jobResult.Error, jobResult.ErrorText);

        // Second session: two files of one name, the first differs on the disc.
        burn.CloseCDROM();
        // Both entries land at \0.jpg, 5 and 100 bytes; verification compares what was written
        // with the sources.
        burn.VerifyAfterBurn = true;
        burn.Compilacion.NewCompilation();
        burn.Compilacion.AddFile(Path.Combine(MakeFolder("x", 5), "0.jpg"), "\\");
        burn.Compilacion.AddFile(Path.Combine(folder, "0.jpg"), "\\");
        jobDone.Reset();
        Assert.True(burn.BurnCD("Pedido 9"));
        Assert.True(jobDone.WaitOne(10000));
        Thread.Sleep(500); // the burn-done event follows the verify error's
        Assert.Equal("\\0.jpg differs on the disc", jobResult.ErrorText);

        // Third session: it does not fit beside what the disc holds.
        burn.CloseCDROM();
        using (FileStream file = new FileStream(Path.Combine(Drive("F"), "held.jpg"), FileMode.Create))
        {
            // This file, written straight into F, counts as held by the disc; beside it the
            // order's 600 bytes are reported not to fit.
            file.SetLength(737280000L);
        }
        jobDone.Reset();
        Assert.True(burn.BurnCD("Pedido 10", folder));
        Assert.True(jobDone.WaitOne(10000));
        Assert.Equal("Not enough space on the disc", jobResult.ErrorText);
    }

    [Fact]
    public void BurnSelectsUnitsAndOpensTheirTrays()
    {
        Burn burn = new GardeRio.Program().CreateInstanceBurner();
        Burner.InsertDisc("E", "CD-R");
        Assert.Null(burn.SetActiveUnit("X"));
        Assert.Null(burn.GetActivateUnit());
        // An int picks by position: 0 is E, and index 1 of GetAllUnitsArray is F, which holds no
        // disc.
        Assert.Equal("E", burn.SetActiveUnit(0).Letter);
        Assert.True(burn.IsCDReady());
        Assert.True(burn.OpenCDROM());
        Assert.False(burn.IsCDReady());
        Assert.True(burn.CloseCDROM());
        Assert.True(burn.IsCDReady());
        BurnUnit f = burn.Units.GetAllUnitsArray()[1];
        Assert.Same(f, burn.SetActiveUnit(f));
        Assert.Same(f, burn.GetActivateUnit());
        Assert.False(burn.IsCDReady());
    }

    [Fact]
    public void ListOfDevicesSelectsADriveOnOkAndKeepsItOnCancel()
    {
        Burn burn = new GardeRio.Program().CreateInstanceBurner();
        burn.SetActiveUnit("E");

        letterToPick = "F";
        StartUser("ok");
        burn.ShowFormListDevices();
        StopUser();
        Assert.Equal("F", burn.GetActivateUnit().Letter);

        letterToPick = "E";
        StartUser("cancel");
        // Cancel mode clicks closeWin, so selecting E is discarded.
        burn.ShowFormListDevices();
        StopUser();
        Assert.Equal("F", burn.GetActivateUnit().Letter);
    }

    [Fact]
    public void WaitControllerWaitsForADriveAndABlankDisc()
    {
        waiting = new GardeRio.Program().CreateInstanceBurner();
        WaitController wc = new WaitController(waiting, MediaTypes.CDR, null, false);
        wc.Locales = loc;
        // The controller's wait form is its private field wf, shown modally here by the test.
        Form wait = (Form)typeof(WaitController).GetField("wf", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wc);

        // No drive is chosen yet when the wait starts; the waiter closes the form once the disc is in.
        wc.StartWaitThread();
        StartUser("wait");
        wait.ShowDialog();
        StopUser();

        // No message box appeared and the deadline never passed.
        Assert.Empty(messages);
    }
}
