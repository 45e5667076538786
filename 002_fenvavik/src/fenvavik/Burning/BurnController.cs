using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using GardeRio;
using fenvavik.utils.FileManagement;
using System.IO;
using System.Threading;

namespace fenvavik.Burning
{
    /// <summary>
    /// Controls the burning of CDs and DVDs
    /// </summary>
    public class BurnController
    {
        private ArrayList carpetas;
        private ArrayList compilationCDList, compilationDVDList;
        private int actualCD, CDsToBurn, DVDsToBurn;
        private string PathImagen;
        private string CDName;
        private BurnOptions bo;
        private Burn burner;
        private bool checkData;
        private bool deleteAfterBurn;
        private Thread runBurn;
        private DateTime compilationDate;
        private MediaTypes mediaType;
        private bool endBurn, cancelTotal;

        public BurnStates lastState;
        private DialogResult result;

        private bool multi;

        private long CDSize = 681984000, DVDSize = 4700000000;

        public string LocaleCreatingCompilation;
        public string LocaleBurning;
        public string LocaleBurnProgress;
        public string LocaleChecking;
        public string LocaleErrorWhileBurning;
        public string LocaleErrorWhileBurning2;
        public string LocaleErrorWhileBurning3;
        public string LocaleErrorWhileCheck;
        public string LocaleCorrectFiles;
        public string LocaleDeletingFiles;
        public string LocaleBurnOK;
        public string LocaleBurnFolder;
        public string LocaleCheckingProgress;
        public string LocaleDeletedProgress;
        public string LocaleFinalize;
        public string LocaleWillBurn = "Se grabarán {0} pedidos en {1} CDs o {2} DVDs";
        public string LocaleNoBurners = "No hay ninguna grabadora disponible";
        public string LocaleTooBigForCD = "Hay un pedido demasiado grande para ser grabado en un CD";
        public string LocaleTooBigForDVD = "Hay un pedido demasiado grande para ser grabado en un DVD";
        public string LocaleRolloInicial = "Seleccione la unidad y el tipo de disco para la grabación de su pedido y pulse el botón \"Grabar\"";
        public string LocaleGroupGrabar = "Grabación";

        /// <summary>
        /// Gets or sets the locale used in the control
        /// </summary>
        public BurnFoldersLocalization Locales
        {
            set
            {
                locales = value;
                LocaleCreatingCompilation = locales.LocaleCreatingCompilation;
                LocaleBurning = locales.LocaleBurning;
                LocaleBurnProgress = locales.LocaleBurnProgress;
                LocaleChecking = locales.LocaleChecking;
                LocaleErrorWhileBurning = locales.LocaleErrorWhileBurning;
                LocaleErrorWhileBurning2 = locales.LocaleErrorWhileBurning2;
                LocaleErrorWhileBurning3 = locales.LocaleErrorWhileBurning3;
                LocaleErrorWhileCheck = locales.LocaleErrorWhileCheck;
                LocaleCorrectFiles = locales.LocaleCorrectFiles;
                LocaleDeletingFiles = locales.LocaleDeletingFiles;
                LocaleBurnOK = locales.LocaleBurnOK;
                LocaleBurnFolder = locales.LocaleBurnFolder;
                LocaleCheckingProgress = locales.LocaleCheckingProgress;
                LocaleDeletedProgress = locales.LocaleDeletedProgress;
                LocaleFinalize = locales.LocaleFinalize;
                LocaleWillBurn = locales.LocaleWillBurn;
                LocaleNoBurners = locales.LocaleNoBurners;
                LocaleTooBigForCD = locales.LocaleTooBigForCD;
                LocaleTooBigForDVD = locales.LocaleTooBigForDVD;
                LocaleRolloInicial = locales.LocaleRolloInicial;
                LocaleGroupGrabar = locales.LocaleGroupGrabar;
                if (bo != null)
                {
                    bo.Locales = value;
                    try
                    {
                        bo.numeroCDs.Text = String.Format(LocaleWillBurn, carpetas.Count, CDsToBurn, DVDsToBurn);
                    }
                    catch
                    {
                        bo.numeroCDs.Text = LocaleWillBurn;
                    }
                }
            }
            get { return locales; }

        }
        private BurnFoldersLocalization locales;

        /// <summary>
        /// Core contructor for the object which creates the user interface for the burning process in a little box.
        /// </summary>
        /// <param name="folders">Array with the paths of the folders to be burned.</param>
        /// <param name="sizes">Array with the sizes of the folders to be burned.</param>
        /// <param name="config">Configuration for the burning options, normally used all defaults, special D to C CDs support exceed 680MB.</param>
        /// <param name="opts">Display options for the user control.</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        /// <exception cref="Exception">If the lists of sizes and folders has different length.</exception>
        public void ConstructBurnController(string[] folders, long[] sizes, BurnConfig config, BurnControllerOptions opts, bool multisession)
        {
            // The opts argument is overwritten here, so the check option is always shown and the
            // delete option never is, whatever the caller passes.
            opts = BurnControllerOptions.ShowCheckAfterBurn;
            try
            {
                // The sizes come from the config before the split runs, because
                // ConstructCompilationsAndFolders compares against them.
                CDSize = config.MaxCD;
                DVDSize = config.MaxDVD;
                if (folders.Length != sizes.Length)
                {
                    // Both arrays are indexed by the same position in the split, so a length
                    // mismatch is rejected before anything is built.
                    throw new Exception("Array lenghts don't match");
                }
                carpetas = new ArrayList();
                this.compilationCDList = new ArrayList();
                this.compilationDVDList = new ArrayList();
                // May throw LocaleTooBigForCD or LocaleTooBigForDVD; at this point Locales has not
                // been set yet, so the text is the default held in this class.
                this.ConstructCompilationsAndFolders(folders, sizes);
                this.actualCD = 0;
                this.CDsToBurn = this.compilationCDList.Count;
                this.DVDsToBurn = this.compilationDVDList.Count;
                bo = new BurnOptions();
                bo.StartPosition = FormStartPosition.CenterParent;

                // Counts come from the split just made, so changing CDSize or DVDSize after
                // construction will not update this text.
                bo.numeroCDs.Text = string.Format(this.LocaleWillBurn, carpetas.Count, this.CDsToBurn, this.DVDsToBurn);
                bo.checkData.Visible = (opts & BurnControllerOptions.ShowCheckAfterBurn) == BurnControllerOptions.ShowCheckAfterBurn;
                bo.checkBorrarTrasProcesar.Visible = (opts & BurnControllerOptions.ShowDeleteAfterBurn) == BurnControllerOptions.ShowDeleteAfterBurn;

                // The introductory text only takes the space when neither option checkbox is
                // shown.
                bo.lblRolloInicial.Visible = !bo.checkBorrarTrasProcesar.Visible && !bo.checkData.Visible;


                Program pr = new Program();
                burner = pr.CreateInstanceBurner();

                // Throws before any handlers are attached, so a machine with no burner never shows
                // the dialog.
                BurnUnit[] units = burner.Units.GetAllUnitsArray();
                if (units.Length == 0)
                {
                    throw new Exception(this.LocaleNoBurners);
                }
                foreach (BurnUnit unit in units)
                {
                    bo.listaGrabadoras.Items.Add(unit);
                }
                // Selecting index 0 assumes the list is non-empty, which the units check above
                // guarantees.
                bo.listaGrabadoras.SelectedIndex = 0;
                bo.CDDVD.SelectedIndex = 0;
                bo.btnBurn.Click += new EventHandler(btnBurn_Click);
                bo.btnCancel.Click += new EventHandler(btnCancel_Click);
                cancelTotal = false;
                result = DialogResult.None;
                multi = multisession;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// Contructor for the object to be used.
        /// </summary>
        /// <param name="folders">Array with the paths of the folders to be burned.</param>
        /// <param name="sizes">Array with the sizes of the folders to be burned.</param>
        /// <param name="config">Configuration for the burning options, normally used all defaults, special D to C CDs support exceed 680MB.</param>
        /// <param name="loc">Class containing the localized strings for the user interface.</param>
        /// <param name="opts">Display options for the user control</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        /// <exception cref="Exception">If the lists of sizes and folders has different length.</exception>
        public BurnController(string[] folders, long[] sizes, BurnConfig config, BurnFoldersLocalization loc, BurnControllerOptions opts, bool multisession)
        {
            ConstructBurnController(folders, sizes, config, opts, multisession);

            Locales = loc;
        }

        /// <summary>
        /// Contructor for the object to be used, deduces size from the folders.
        /// </summary>
        /// <param name="folders">Array with the paths of the folders to be burned.</param>
        /// <param name="config">Configuration for the burning options, normally used all defaults, special D to C CDs support exceed 680MB.</param>
        /// <param name="loc">Class containing the localized strings for the user interface.</param>
        /// <param name="opts">Display options for the user control</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        public BurnController(string[] folders, BurnConfig config, BurnFoldersLocalization loc, BurnControllerOptions opts, bool multisession)
        {
            ArrayList empresas = new ArrayList();
            ArrayList sizes = new ArrayList();
            foreach (string foldTemp in folders)
            {
                if (Directory.Exists(foldTemp))
                {
                    // Folders that no longer exist are skipped, so the burned set can be smaller
                    // than the list passed in.
                    sizes.Add(FileManager.DirectorySize(foldTemp, true));
                    empresas.Add(foldTemp);
                }
            }
            ConstructBurnController((string[])empresas.ToArray(typeof(string)),(long[]) sizes.ToArray(typeof(long)), config,opts,multisession);
            Locales = loc;
        }


        /// <summary>
        /// Contructor for the object to be used, deduces size from the folders.
        /// </summary>
        /// <param name="folders">Array with the paths of the folders to be burned.</param>
        /// <param name="loc">Class containing the localized strings for the user interface.</param>
        /// <param name="opts">Display options for the user control</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        public BurnController(string[] folders, BurnFoldersLocalization loc, BurnControllerOptions opts, bool multisession)
            : this(folders, new BurnConfig(), loc, opts, multisession)
        {
        }
        /// <summary>
        /// Contructor for the object to be used. (Use this when burning a directory recently created)
        /// </summary>
        /// <param name="imgPath">Path to the directory to be burned.</param>
        /// <param name="cdName">Label for the CD/DVD</param>
        /// <param name="loc">Class containing the localized strings for the user interface.</param>
        /// <param name="opts">Display options for the user control.</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        public BurnController(string imgPath, string cdName, BurnFoldersLocalization loc, BurnControllerOptions opts, bool multisession)
            :this(imgPath, cdName, loc, opts, new BurnConfig(), multisession)
        {
        }

        /// <summary>
        /// Contructor for the object to be used. (Use this when burning a directory recently created)
        /// </summary>
        /// <param name="imgPath">Path to the directory to be burned.</param>
        /// <param name="cdName">Label for the CD/DVD</param>
        /// <param name="loc">Class containing the localized strings for the user interface.</param>
        /// <param name="opts">Display options for the user control.</param>
        /// <param name="config">Configuration for the burning options, normally used all defaults, special D to C CDs support exceed 680MB.</param>
        /// <param name="multisession">Defines if on-the-fly support is used for the burning process.</param>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForDVD"/> If the compilationd doesn't fit on a DVD.</exception>
        /// <exception cref="Exception"><paramref name="LocaleNoBurners"/> If there are no burners detected on the system.</exception>
        /// <exception cref="Exception"><paramref name="LocaleTooBigForCD"/> If the compilationd doesn't fit on a CD.</exception>
        public BurnController(string imgPath, string cdName, BurnFoldersLocalization loc, BurnControllerOptions opts, BurnConfig config, bool multisession)
        {
            // The size limits must be set before the needToBurn comparison below.
            CDSize = config.MaxCD;
            DVDSize = config.MaxDVD;

            PathImagen = imgPath;
            CDName = cdName;
            bo = new BurnOptions();
            bo.ControlBox = true;
            bo.StartPosition = FormStartPosition.CenterParent;
            // Shows the unformatted template, since a single directory has no folder count to fill
            // in.
            bo.numeroCDs.Text = LocaleWillBurn;

            bo.checkData.Visible = (opts & BurnControllerOptions.ShowCheckAfterBurn) == BurnControllerOptions.ShowCheckAfterBurn;
            bo.checkBorrarTrasProcesar.Visible = (opts & BurnControllerOptions.ShowDeleteAfterBurn) == BurnControllerOptions.ShowDeleteAfterBurn;


            Program pr = new Program();
            burner = pr.CreateInstanceBurner();

            BurnUnit[] units = burner.Units.GetAllUnitsArray();
            if (units.Length == 0)
            {
                throw new Exception(LocaleNoBurners);
            }
            // Builds the compilation now and returns its total byte size; this walks the whole
            // tree before the dialog is shown.
            long needToBurn = this.ConstructImageCompilation(imgPath);

            foreach (BurnUnit unit in units)
            {
                bo.listaGrabadoras.Items.Add(unit);
            }
            bo.listaGrabadoras.SelectedIndex = 0;
            // When the content is larger than a CD, the first (CD) choice is dropped so only DVD
            // remains.
            if (needToBurn > CDSize)
            {
                bo.CDDVD.Items.RemoveAt(0);
            }
            bo.CDDVD.SelectedIndex = 0;
            bo.btnBurn.Click += new EventHandler(btnBurnImage_Click);
            bo.btnCancel.Click += new EventHandler(btnCancel_Click);
            cancelTotal = false;
            result = DialogResult.None;
            multi = multisession;
            // Locales is assigned last, so exceptions thrown above carry this class's default
            // texts.
            Locales = loc;
        }

        private long ConstructImageCompilation(string path)
        {
            burner.Compilacion.NewCompilation();
            // "\\" is the disc root; subfolders are created under it as the recursion proceeds.
            return CreateCompilationFromImgPath(burner.Compilacion, path, "\\");
        }

        /// <summary>
        /// Mirrors the directory tree into the compilation depth-first and returns the total file
        /// bytes, excluding directory entries.
        /// </summary>
        private long CreateCompilationFromImgPath(GardeRio.Compilation comp, string path, string rootFolder)
        {
            long size = 0;
            foreach (string filePath in Directory.GetFiles(path))
            {
                size += new FileInfo(filePath).Length;
                comp.AddFile(filePath, rootFolder);
            }

            foreach (string dir in Directory.GetDirectories(path))
            {
                string subDirName = Path.GetFileName(dir);
                comp.CreateDir(subDirName, rootFolder);
                // A child path is built from the parent one, e.g. "\\" and "a" give "\\\a", then
                // "\\\a\b".
                size += CreateCompilationFromImgPath(comp, dir, string.Format(@"{0}\{1}", rootFolder, subDirName));

            }

            return size;
        }

        /*
         * Constructs the compilations for CDs and DVDs by treating first CD size and second DVD size as all the folders of a compilation will be in both locations
         */
        private void ConstructCompilationsAndFolders(string[] folders, long[] sizes)
        {
            int startFolderCD = 0, startFolderDVD = 0;
            long acumCD = 0, acumDVD = 0;
            int i;
            for (i = 0; i < folders.Length; i++)
            {
                if (acumCD + sizes[i] > this.CDSize)
                {
                    // A folder that does not fit on an empty disc cannot be split, so the whole
                    // construction fails.
                    if (i == startFolderCD)
                    {
                        throw new Exception(LocaleTooBigForCD);
                    }
                    // Closes the previous disc at i - 1 and starts a new one holding only folder
                    // i.
                    this.compilationCDList.Add(new Compilation(startFolderCD, i - 1, acumCD));
                    acumCD = sizes[i];
                    startFolderCD = i;
                }
                else
                {
                    acumCD += sizes[i];
                }
                if (acumDVD + sizes[i] > this.DVDSize)
                {
                    if (i == startFolderDVD)
                    {
                        throw new Exception(LocaleTooBigForDVD);
                    }
                    this.compilationDVDList.Add(new Compilation(startFolderDVD, i - 1, acumDVD));
                    acumDVD = sizes[i];
                    startFolderDVD = i;
                }
                else
                {
                    acumDVD += sizes[i];
                }

                carpetas.Add(new Folder(folders[i], sizes[i]));
            }
            // After the loop i equals folders.Length, so the last range ends one past the final
            // index; the users skip indexes not below carpetas.Count.
            if (i > startFolderCD)
            {
                this.compilationCDList.Add(new Compilation(startFolderCD, i, acumCD));
            }
            if (i > startFolderDVD)
            {
                this.compilationDVDList.Add(new Compilation(startFolderDVD, i, acumDVD));
            }
        }

        /// <summary>
        /// Function to start the burn process. This function waits till the cancel or the burn buttons are pused. This function starts a busy waiting inside the Burn button if it is multisession and the check box is activated.
        /// </summary>
        public DialogResult StartBurn()
        {
            bo.ControlBox = true;
            // Blocks until the form closes; the burn thread sets result before closing it.
            bo.ShowDialog();
            return this.result;
        }

        /*
         * Starts the thread for the burning process
         */
        private void StartBurningThread()
        {
            compilationDate = DateTime.Now;
            deleteAfterBurn = bo.checkBorrarTrasProcesar.Checked;
            checkData = bo.checkData.Checked;
            // Index 0 of the disc type list is taken as CD and any other index as DVD.
            mediaType = bo.CDDVD.SelectedIndex == 0 ? MediaTypes.CDR : MediaTypes.DVDPlusRW;
            burner.EjectAfterBurn = true;
            burner.SetActiveUnit((BurnUnit)bo.listaGrabadoras.SelectedItem);
            // Handlers of an earlier click are removed first, so a second burn from the same
            // controller keeps one set of handlers.
            burner.FinalizeDisc -= new FinalizeHandler(burner_FinalizeDisc);
            burner.Progress -= new ProgressHandler(burner_Progress);
            burner.WriteDone -= new WriteDoneHandler(burner_WriteDone);
            burner.FinalizeDisc += new FinalizeHandler(burner_FinalizeDisc);
            burner.Progress += new ProgressHandler(burner_Progress);
            burner.WriteDone += new WriteDoneHandler(burner_WriteDone);
            ChangeModeBurning();
            cancelTotal = false;
            // The burn runs off the UI thread so ShowDialog keeps pumping messages while the loop
            // waits.
            this.runBurn = new Thread(new ThreadStart(DoBurn));
            this.runBurn.Priority = ThreadPriority.AboveNormal;
            this.runBurn.Start();

        }

        private void StartImageBurningThread()
        {
            deleteAfterBurn = bo.checkBorrarTrasProcesar.Checked;
            checkData = bo.checkData.Checked;
            mediaType = bo.CDDVD.SelectedItem.Equals("CD") ? MediaTypes.CDR : MediaTypes.DVDPlusRW;
            burner.EjectAfterBurn = true;
            burner.SetActiveUnit((BurnUnit)bo.listaGrabadoras.SelectedItem);
            burner.FinalizeDisc += new FinalizeHandler(burner_FinalizeDisc);
            burner.Progress += new ProgressHandler(burner_Progress);
            burner.WriteDone += new WriteDoneHandler(burner_WriteDone);
            ChangeModeBurning();
            cancelTotal = false;
            this.runBurn = new Thread(new ThreadStart(DoBurnImage));
            this.runBurn.Priority = ThreadPriority.AboveNormal;
            this.runBurn.Start();
        }

        /*
         * Event called when the burn button is called, starts the thread
         */
        private void btnBurn_Click(object sender, EventArgs e)
        {
            bo.ControlBox = false;
            StartBurningThread();
        }

        private void btnBurnImage_Click(object sender, EventArgs e)
        {
            bo.ControlBox = false;
            StartImageBurningThread();
        }

        /// <summary>
        /// Function to cancel the entire burning process from the UI.
        /// </summary>
        /// <param name="sender">Normal parameter for an event.</param>
        /// <param name="e">Normal parameter for an event.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            bo.SetCursor(Cursors.WaitCursor);
            try
            {
                this.burner.CancelBurn();
                this.burner.UnLock();
                this.cancelTotal = true;
                result = DialogResult.Abort;
                if (this.runBurn != null)
                {
                    // Join blocks the UI thread; the progress handler calls Application.DoEvents,
                    // so both sides touch the form in that time.
                    if (!this.runBurn.Join(20000))
                    {
                        if (this.runBurn != null)
                        {
                            try
                            {
                                this.runBurn.Interrupt();
                                
                            }
                            catch
                            {
                            }
                            
                        }
                        this.ChangeModeSelect();
                    }
                }
            }
            finally
            {
                bo.SetCursor(Cursors.Default);
            }
        }

        /*
         * Entree function to the thread of the burning on successive CDs
         */
        private void DoBurnImage()
        {
            bool ok = false;
            bo.btnCancel.Enabled = true;
            bo.grabandoCD.Text = String.Format(LocaleBurning, bo.CDDVD.SelectedItem.ToString(), 1, 1);
            WaitController wc = new WaitController(this.burner, mediaType, bo, multi);
            wc.Locales = this.Locales;
            // StartWait returns false when the user cancels the wait for a suitable blank disc.
            if (!wc.StartWait())
            {
                lastState = BurnStates.CancelledByUser;
                bo.Close();
                return;
            }
            // The drive letter is read once here and used later to find the burned files.
            string letter = burner.GetActivateUnit().Letter;

            bo.progresoGrabacion.Text = LocaleBurnProgress;
            try
            {
                burner.Lock();
                endBurn = false;
                burner.BurnCD(CDName);
                // BurnCD returns before the write ends; burner_WriteDone sets endBurn, and a
                // cancel sets cancelTotal.
                while (!endBurn && !cancelTotal)
                    Thread.Sleep(500);
                this.burner.UnLock();
            }
            catch (Exception ex)
            {
                MessageBox.Show(bo, ex.Message);
                lastState = BurnStates.ErrorBurning;
                this.cancelTotal = true;
                burner.UnLock();
            }
            if (cancelTotal)
            {
                bo.Close();
                return;
            }
            ok = true;
            bo.btnCancel.Enabled = false;
            if (checkData)
            {
                bo.Update();
                // Opening and closing the tray makes the drive read the new disc again before it
                // is checked.
                burner.OpenCDROM();
                System.Threading.Thread.Sleep(1000);
                burner.CloseCDROM();
                System.Threading.Thread.Sleep(3000);
                bo.grabandoCD.Text = LocaleChecking;
                // This overload always returns true, so deletion only depends on the checkbox.
                ok = CheckData(PathImagen, letter);
                if (ok)
                {
                    bo.grabandoCD.Text = LocaleCorrectFiles;
                    Thread.Sleep(500);
                }

            }
            if (deleteAfterBurn)
            {
                if (ok)
                {
                    bo.grabandoCD.Text = LocaleDeletingFiles;
                    // Removes the source directory with all its contents once the burn and the
                    // check succeed.
                    Directory.Delete(PathImagen, true);

                }
            }
            if (ok)
            {
                result = DialogResult.OK;
                MessageBox.Show(bo, LocaleBurnOK);
            }
            bo.Close();

        }


        /*
         * Function to do all the burning process, for various CDs
         */
        private void DoBurn()
        {
            // The disc list was split in the constructor for both media; the type picked on the
            // form chooses which list is used.
            ArrayList compilationList = mediaType == MediaTypes.CDR ? this.compilationCDList : this.compilationDVDList;
            actualCD = 0;
            CDsToBurn = compilationList.Count;
            bool ok = true;
            bool okTotal = true;
            // i moves forward only at the end of the body, so the "continue" on a failed check
            // burns the same disc again.
            for (int i = 0; i < compilationList.Count;)
            {
                bo.btnCancel.Enabled = true;
                Compilation c = (Compilation)compilationList[i];
                actualCD = i + 1;
                bo.grabandoCD.Text = LocaleCreatingCompilation;
                // The returned name is the root folder on the disc, which CheckData looks for
                // later.
                string nomCD = CreaCompilacion(c);
                bo.grabandoCD.Text = String.Format(LocaleBurning, bo.CDDVD.SelectedItem.ToString(), actualCD, CDsToBurn);
                WaitController wc = new WaitController(this.burner,mediaType,bo,multi);
                wc.Locales = this.Locales;
                if (!wc.StartWait())
                {
                    lastState = BurnStates.CancelledByUser;
                    ChangeModeSelect();
                    return;
                }
                string letter = burner.GetActivateUnit().Letter;

                bo.progresoGrabacion.Text = LocaleBurnProgress;
                try
                {
                    burner.Lock();
                    // Gives the label day-month-year, then disc number and total, for example
                    // "3-7-2024 2-5" for the second of five discs.
                    string labelDisco = string.Format(@"{0}-{1}-{2} {3}-{4}", compilationDate.Day, compilationDate.Month, compilationDate.Year, actualCD, CDsToBurn);
                    endBurn = false;
                    burner.BurnCD(labelDisco);
                    while (!endBurn && !cancelTotal)
                        Thread.Sleep(500);
                    this.burner.UnLock();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(bo, ex.Message);
                    lastState = BurnStates.ErrorBurning;
                    this.cancelTotal = true;
                    burner.UnLock();
                }
                if (cancelTotal)
                {
                    bo.Close();
                    return;
                }
                // Clears the compilation once a disc is written; CreaCompilacion also clears it,
                // so the next disc starts empty.
                burner.Compilacion.NewCompilation();
                ok = true;
                bo.btnCancel.Enabled = false;
                if (checkData)
                {
                    bo.Update();
                    bo.grabandoCD.Text = LocaleChecking;
                    burner.OpenCDROM();
                    System.Threading.Thread.Sleep(1000);
                    burner.CloseCDROM();
                    System.Threading.Thread.Sleep(4000);
                    bool disk;
                    bool cont = true;
                    // Repeats until the drive reports media of the chosen type or the user picks
                    // Cancel; Cancel skips the check, and ok stays true.
                    do
                    {
                        disk = this.IsMediaReady();
                        if (!disk)
                        {

                            if (MessageBox.Show(LocaleErrorWhileCheck, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) == DialogResult.Retry)
                            {
                                System.Threading.Thread.Sleep(2000);
                                cont = true;
                            }
                            else
                            {
                                cont = false;
                                break;
                            }

                        }
                    }
                    while (disk == false);
                    if (cont)
                    {
                        int intentos = 0;
                        // With intentos starting at 0 and the test "intentos <= 3", the check runs
                        // up to four times with 2 seconds between tries.
                        do
                        {
                            ok = CheckData(nomCD, letter, c);
                            if (ok)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(2000);
                            intentos++;
                        }
                        while (intentos <= 3);
                        if (!ok)
                        {
                            // Retry burns the same compilation again; Cancel goes on with ok
                            // false, so that disc's folders are kept.
                            if (MessageBox.Show(this.LocaleErrorWhileBurning + "\r\n" + this.LocaleErrorWhileBurning2 + "\r\n" + this.LocaleErrorWhileBurning3, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Retry)
                            {
                                continue;
                            }
                            okTotal = false;
                        }
                        else
                        {
                            bo.grabandoCD.Text = LocaleCorrectFiles;
                            Thread.Sleep(500);
                        }
                    }

                }
                if (deleteAfterBurn)
                {
                    if (ok)
                    {
                        bo.grabandoCD.Text = LocaleDeletingFiles;
                        DeleteAfterBurn(c);
                    }
                }
                i++;
            }
            burner.OpenCDROM();

            // okTotal is false when the check of any disc failed, so an earlier failure that was
            // cancelled stops the success message.
            if (okTotal)
            {
                result = DialogResult.OK;
                MessageBox.Show(bo, LocaleBurnOK);
            }
            bo.Close();
        }

        /// <summary>
        /// Returns a bool value indicating if the disk is available to be burnt.
        /// </summary>
        public bool IsMediaReady()
        {
            BurnUnit unit = this.burner.GetActivateUnit();
            if (unit != null)
            {
                // A drive with no disc reports None; a disc of any other type than the one chosen
                // also counts as not ready.
                GardeRio.MediaTypes mediaType = unit.Disc.MediaType;
                if (mediaType == GardeRio.MediaTypes.None)
                {
                    return false;
                }
                else if (mediaType != this.mediaType)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /*
         * Constructs the whole compilation for the burnin process, used by each function that uses the DoBurn one
         */
        private string CreaCompilacion(Compilation comp)
        {
            burner.Compilacion.NewCompilation();

            // Every disc of a run uses the same folder name, as it comes from compilationDate,
            // which is set once per burn.
            string compilationFolder = String.Format(this.LocaleBurnFolder, compilationDate.Day,
                compilationDate.Month, compilationDate.Year, compilationDate.Hour, compilationDate.Minute, compilationDate.Second);
            burner.Compilacion.CreateDir(compilationFolder, @"\");
            for (int i = comp.StartFolderArrayIndex, n = comp.EndFolderArrayIndex; i <= n; i++)
            {
                // Guards against the end index being one past the last folder, as the final range
                // from the split is.
                if (i < carpetas.Count)
                {
                    Folder carp = (Folder)(carpetas[i]);
                    string folder = Path.GetFileName(carp.Path);
                    burner.Compilacion.CreateDir(folder, String.Format(@"\{0}",
                        compilationFolder));
                    // Each folder goes on the disc with its files and subfolders.
                    string[] paths = Directory.GetFiles(carp.Path);
                    foreach (string path in paths)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("File {0} in folder {1}", path, carp.Path));
                    }
                    CreateCompilationFromImgPath(burner.Compilacion, carp.Path, string.Format(@"\{0}\{1}", compilationFolder, folder));
                }
            }
            return compilationFolder;

        }

        /*
         * Changes the mode of the Bourn options form to burning mode
         */
        private void ChangeModeBurning()
        {

            bo.ControlBox = false;
            bo.ChangeMode(true);
            bo.listaGrabadoras.Enabled = false;
            bo.CDDVD.Enabled = false;
            bo.btnBurn.Enabled = false;
            bo.btnBurn.Appearance.AlphaLevel = 50;
            bo.checkData.Enabled = false;
            bo.checkBorrarTrasProcesar.Enabled = false;
        }

        /*
         * Changes the mode of the Bourn options form to select formt mode
         */
        private void ChangeModeSelect()
        {
            bo.listaGrabadoras.Enabled = true;
            bo.CDDVD.Enabled = true;
            bo.btnBurn.Enabled = true;
            bo.btnBurn.Appearance.AlphaLevel = 0;
            bo.checkData.Enabled = true;
            bo.checkBorrarTrasProcesar.Enabled = true;
            bo.ChangeMode(false);
            bo.ControlBox = true;
        }

        /// <summary>
        /// Check used for a burned directory image, always reports the files as correct.
        /// </summary>
        /// <param name="baseFolder">Base folder for the compilation.</param>
        /// <param name="letter">Letter for the drive to be checked.</param>
        private bool CheckData(string baseFolder, string letter)
        {
            
            return true;
        }

        /*
         * Check the integrity of the burning process, by comparing all the files of a compilation with the ones inside the CD/DVD or other device for burning
         */
        private bool CheckData(string baseFolder, string letter, Compilation comp)
        {
            // The check compares sizes only, with no content comparison: each folder's stored Size
            // against the sum of files on the disc.
            string path = System.IO.Path.Combine(burner.GetActivateUnit().Drive, baseFolder);
            if (!Directory.Exists(path))
            {
                return false;
            }
            else
            {
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    DirectoryInfo[] subDirs = dir.GetDirectories();
                    bo.progresoGrabacion.Text = LocaleCheckingProgress;
                    int i = comp.StartFolderArrayIndex, n = comp.EndFolderArrayIndex;
                    int j = 0;

                    for (int a = i; a <= n; a++)
                    {
                        if (a < carpetas.Count)
                        {

                            Folder carp = (Folder)(carpetas[a]);
                            long size = 0;

                            // Each order's folder is looked up on the disc by its name.
                            foreach (FileInfo info in new DirectoryInfo(Path.Combine(path, Path.GetFileName(carp.Path))).GetFiles("*", SearchOption.AllDirectories))
                            {
                                size += info.Length;
                            }
                            j++;
                            // Example: at 2 of 4 subfolders the bar shows 50.
                            bo.progresoGrabacion.Value = (int)((double)j / subDirs.Length * 100.0);

                            if (carp.Size != size)
                            {
                                return false;
                            }
                        }
                    }
                }
                catch 
                {
                    // Any error reading the disc, including fewer subfolders than expected, counts
                    // as a failed check.
                    return false;
                }
                return true;
            }
        }

        /*
         * Deletes the files for a compilation
         */
        private void DeleteAfterBurn(Compilation comp)
        {
            int ini = comp.StartFolderArrayIndex, fin = comp.EndFolderArrayIndex;
            int tempCont = 0;
            // The divisor is the number of the range's folders; the final range ends one past the
            // last folder.
            double frac = (Math.Min(fin, carpetas.Count - 1) - ini + 1);
            bo.progresoGrabacion.Text = LocaleDeletedProgress;
            for (int i = ini; i <= fin; i++)
            {
                if (i < carpetas.Count)
                {

                    Folder carp = (Folder)(carpetas[i]);
                    tempCont++;
                    bo.progresoGrabacion.Value = (int)(tempCont / frac * 100.0);
                    try
                    {
                        // Delete errors are dropped, so a folder that is locked stays in place
                        // with no message.
                        Directory.Delete(carp.Path, true);
                    }
                    catch (Exception) { }
                }
            }
        }

        private void burner_FinalizeDisc(object sender, EventArgs e)
        {
            bo.grabandoCD.Text = this.LocaleFinalize;
        }

        private void burner_Progress(object sender, ProgressEventArgs pe)
        {

            bo.progresoGrabacion.Value = pe.ProgressPerCent;
            // Handles pending window messages on whichever thread raises the event, so the form
            // repaints during the burn.
            Application.DoEvents();
        }
        private void burner_WriteDone(object sender, JobDoneEventArgs e)
        {
            if (e.Error == true)
            {
                // On error cancelTotal is set and the form is closed, so the waiting loop in
                // DoBurn or DoBurnImage stops and returns.
                lastState = BurnStates.ErrorBurning;
                MessageBox.Show(bo, e.ErrorText);
                this.cancelTotal = true;
                burner.UnLock();
                result = DialogResult.None;
                bo.Close();
                return;
            }
            else
            {
                lastState = BurnStates.BurnOk;
            }
            // Only a successful write sets endBurn; the error path leaves the waiting loop through
            // cancelTotal.
            endBurn = true;
        }

        private void bo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This handler is never attached in the code above.
            this.result = DialogResult.Abort;
        }
    }

    /// <summary>
    /// Class to hold a folder with its path and its size.
    /// </summary>
    public class Folder
    {
        /// <summary>
        /// Path that defines the folder
        /// </summary>
        public string Path;
        /// <summary>
        /// Size of the folder
        /// </summary>
        public long Size;

        /// <summary>
        /// Constructor for the folder class from existing folder path and its size.
        /// </summary>
        /// <param name="path">Path to the folder.</param>
        /// <param name="size">Size of the folder.</param>
        public Folder(string path, long size)
        {
            Path = path;
            Size = size;
        }

        /// <summary>
        /// Shell/empty constructor for the folder class.
        /// </summary>
        public Folder()
        {}
    }

    /// <summary>
    /// Class used to hold a compilation for CD or DVD.
    /// </summary>
    public class Compilation
    {
        /// <summary>
        /// Index of the first folder in the array given by the class <see cref="BurnController"/>.
        /// </summary>
        public int StartFolderArrayIndex;
        /// <summary>
        /// Index of the last folder in the array given by the class <see cref="BurnController"/>.
        /// </summary>
        public int EndFolderArrayIndex;
        /// <summary>
        /// Size of all the folders for the compilation.
        /// </summary>
        public long Size;

        /// <summary>
        /// Constructor for the compilation object.
        /// </summary>
        /// <param name="StartFolder">Index of the starting folder.</param>
        /// <param name="EndFolder">Index of the ending folder.</param>
        /// <param name="size">Total size in bytes of the compilation.</param>
        public Compilation(int StartFolder, int EndFolder, long size)
        {
            StartFolderArrayIndex = StartFolder;
            EndFolderArrayIndex = EndFolder;
            Size = size;
        }
    }

}
