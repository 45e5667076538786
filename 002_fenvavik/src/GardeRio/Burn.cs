/*
 * Drives disc burning through a shared Burner object. The constructor opens a data project on the
 * burner, builds the drive list and the compilation around it, and subscribes to the burner's
 * events. Callers pick a unit with SetActiveUnit or ShowFormListDevices, set the options, and then
 * call BurnCD. Grabar writes the device and options onto the burner, checks its last error and
 * only then starts Prepare and Burn. The burner's callbacks are translated into this class's
 * events, and both burn completion and verify errors are reported through WriteDone.
 */
using System;
using FoxBurnerNet;
using GardeRio.Components;
using GardeRio.Forms;


namespace GardeRio
{
    public class Burn
    {

        #region " Private Members "
        /// <summary>
        /// Shared with BurnUnits and every unit's Media, and passed to Form2; the selection methods
        /// open the chosen drive on it by letter.
        /// </summary>
        private GardeRio.Components.CDDrive cdDrive;

        /// <summary>
        /// Shared burner whose Device property holds the current drive letter; the selection
        /// methods, the dialog and Grabar all write it.
        /// </summary>
        private Burner MCDB;
        private BurnUnits unidades;
        private Compilation compilacion;

        private string selectedDrive = "";
        /// <summary>
        /// Copied to the burner's OptionFinalize only when Grabar runs, so changing it after a burn
        /// has started has no effect until the next burn.
        /// </summary>
        private bool finalice = false;
        /// <summary>
        /// Starts as Data to match the project the constructor creates.
        /// </summary>
        private ProjectTypes proyectType = ProjectTypes.Data;
        /// <summary>
        /// Like verifyAfterBurn below, this is applied to the burner only inside Grabar.
        /// </summary>
        private bool ejectAfterBurn = true;
        private bool verifyAfterBurn = false;

        #endregion

        #region " Events "
        public event ProgressHandler Progress;
        public event WriteDoneHandler WriteDone;
        public event EraseDoneHandler EraseDone;
        public event FinalizeHandler FinalizeDisc;
        public event InfoTextHandler InfoText;
        #endregion

        #region " Constructor/Destruictor "
        /// <summary>
        /// The handlers subscribed here re-raise the burner's events as this class's events, and
        /// only when something is subscribed.
        /// </summary>
        public Burn(Burner mcdb)
        {
            MCDB = mcdb;
            MCDB.CreateProject((short)ProjectTypes.Data);
            cdDrive = new CDDrive();
            unidades = new BurnUnits(MCDB,cdDrive);
            compilacion = new Compilation(MCDB);

            MCDB.ProcessEvent +=new Burner.ProcessEventHandler(MCDB_ProcessEvent);
            MCDB.InfoTextEvent += new Burner.InfoTextEventHandler(MCDB_InfoTextEvent);
            MCDB.BurnDoneEvent += new Burner.BurnDoneEventHandler(MCDB_BurnDoneEvent);
            MCDB.EraseDoneEvent += new Burner.EraseDoneEventHandler(MCDB_EraseDoneEvent);
            MCDB.FinalizeEvent += new Burner.FinalizeEventHandler(MCDB_FinalizeEvent);
            MCDB.VerifyDoneEvent += new Burner.VerifyDoneEventHandler(MCDB_VerifyDoneEvent);
            MCDB.VerifyErrorEvent += new Burner.VerifyErrorEventHandler(MCDB_VerifyErrorEvent);
        }
        #endregion

        #region " Properties "
        public bool FinaliceDisc
        {
            get { return finalice; }
            set { finalice = value; }
        }

        public Compilation Compilacion
        {
            get { return compilacion; }
        }

        public BurnUnits Units
        {
            get { return unidades; }
        }

        /// <summary>
        /// Every set calls CreateProject on the burner again, even when the value is unchanged.
        /// </summary>
        public ProjectTypes ProjectType
        {
            get { return proyectType; }
            set 
            {
                proyectType = value;
                MCDB.CreateProject((short)value);
            }
        }

        public bool EjectAfterBurn
        {
            get { return ejectAfterBurn; }
            set { ejectAfterBurn = value; }
        }

        public bool VerifyAfterBurn
        {
            get { return verifyAfterBurn; }
            set { verifyAfterBurn = value; }
        }
        #endregion

        #region " Methods "
        /// <summary>
        /// Returns the first selected unit, or null when none is selected. Grabar dereferences
        /// the result without a check, so a unit must be selected first.
        /// </summary>
        public BurnUnit GetActivateUnit ()
        {
            foreach (BurnUnit unit in this.Units)
            {
                if (unit.IsSelected) return unit;
            } 
            return null;
        }

        /// <summary>
        /// Returns true whatever the burner does; the same holds for CloseCDROM.
        /// </summary>
        public bool OpenCDROM()
        {
            MCDB.EjectDevice();
            return true;
        }

        public bool CloseCDROM()
        {
            MCDB.CloseDevice();
            return true;
        }

        public bool Lock()
        {
          return cdDrive.LockCD();
          
        }

        public bool UnLock()
        {
            return cdDrive.UnLockCD();
        }

        /// <summary>
        /// Device is preset to the current unit's letter, so the dialog highlights it and its
        /// Cancel restores it; an empty string is used when nothing is selected. Afterwards, units
        /// whose letter matches Device case-insensitively are selected and opened, and all others
        /// are cleared.
        /// </summary>
        public void ShowFormListDevices()
        {
            Form2 f = new Form2(MCDB,cdDrive);
            MCDB.Device = GetActivateUnit() == null ? "" : GetActivateUnit().Letter;
            f.ShowDialog();//LLamada a la ventana de eleccion de unidades

            // After Cancel this is the value set above, so the selected unit stays selected.
            String device = MCDB.Device; //recupera la unidad seleccionada en la ventana

            foreach (BurnUnit bu in Units)
            {
                if (bu.Letter.ToLower() == device.ToLower())
                {
                    bu.isSelected = true;
                    cdDrive.Open(Convert.ToChar(bu.Letter));
                }
                else
                {
                    bu.isSelected = false;
                }
            }
           
        }

      
        /// <summary>
        /// All units are deselected first, so a failed Open or an unknown letter returns null with
        /// nothing selected. Convert.ToChar throws unless the string has exactly one character, for
        /// example "E".
        /// </summary>
        public BurnUnit SetActiveUnit(string letra)
        {
            selectedDrive = letra;

            foreach (BurnUnit bu in Units)
            {
                bu.isSelected = false;
            }	

            if (cdDrive.Open(Convert.ToChar(letra)))
            {

                foreach (BurnUnit bu in Units)
                {
                    if (bu.Letter.ToUpper() == letra.ToUpper())
                    {
                        MCDB.Device = letra;
                        bu.isSelected = true;
                        selectedDrive = letra;
                        return bu;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Clears every selection and then selects the first unit whose ID matches. Open's result
        /// is not checked, and null is returned with nothing selected when no ID matches.
        /// </summary>
        public BurnUnit SetActiveUnit(int device)
        {
            foreach (BurnUnit bu in Units)
            {
                bu.isSelected = false;
            }

            foreach (BurnUnit bu in Units)
            {
                if (bu.ID == device)
                {
                    cdDrive.Open(Convert.ToChar(bu.Letter));
                    MCDB.Device = bu.Letter;
                    bu.isSelected = true;
                    return bu;
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the given unit even if it is not in Units, and clears all of the others.
        /// </summary>
        public BurnUnit SetActiveUnit(BurnUnit burnUnit)
        {
            cdDrive.Open(Convert.ToChar(burnUnit.Letter));
            MCDB.Device = burnUnit.Letter;
            foreach (BurnUnit unit in Units)
            {
                unit.isSelected = false;
            }
            burnUnit.isSelected = true;

            return burnUnit;
            
        }

        /// <summary>
        /// Each GetActivateUnit call scans Units again; the result is true only with a selected
        /// unit whose media is not NoMedia.
        /// </summary>
        public bool IsCDReady()
        {
            return (GetActivateUnit() != null && GetActivateUnit().Disc.MediaType != MediaTypes.NoMedia);
        }

        /// <summary>
        /// The unit list is refilled before the drive refresh, and only the drive refresh decides
        /// the return value.
        /// </summary>
        public bool Refresh()
        {
            unidades.Fill();
            return cdDrive.Refresh();
        }

        public void CancelBurn()
        {
            MCDB.Abort();
        }

        public char[] GetUnitsLetters()
        {
            return CDDrive.GetCDDriveLetters();
        }

        /// <summary>
        /// The outcome of the erase reaches callers through the EraseDone event.
        /// </summary>
        public bool EraseDisc()
        {
            MCDB.Erase(true);
            int error_erase = MCDB.GetLastError();
            return true;
        }

        #region " BurnCD "
        public bool BurnCD()
        {
           return Grabar();
        }

        public bool BurnCD(string nameVolume)
        {
            Compilacion.NameCD = nameVolume;
            return Grabar();
        }
        /// <summary>
        /// Clears the burner's file list and adds only the top level of pathCompilacion. Each file
        /// goes to the disc root without its source path, and each subfolder is added through
        /// AddDir with the root as its target. Directory.GetFiles throws if the folder does not
        /// exist. An empty folder adds nothing and still calls Grabar.
        /// </summary>
        public bool BurnCD(string nameVolume, string pathCompilacion)
        {
            Compilacion.NameCD = nameVolume;
            Compilacion.PathCompilacion = pathCompilacion;
            MCDB.ClearAll();

            string[] archivos = System.IO.Directory.GetFiles(pathCompilacion);
            string[] carpetas = System.IO.Directory.GetDirectories(pathCompilacion);

            if (archivos.Length > 0)
            {
                for (int i = 0; i < archivos.Length; i++)
                {
                    MCDB.AddFile(archivos[i], "\\", "", false, Burner.SavePathOption.BS_DONT_SAVE_PATH);
                }
            }

            if (carpetas.Length > 0)
            {
                for (int i = 0; i < carpetas.Length; i++)
                {
                    MCDB.AddDir(carpetas[i], "\\", "*.*", 63, true, Burner.SavePathOption.BS_DONT_SAVE_PATH);
                }
            }

            return Grabar();
        }

        #endregion

        public int GetLastError()
        {
            return MCDB.GetLastError();
        }

        /// <summary>
        /// Returning true means the burn was started, and its result arrives later through
        /// BurnDoneEvent. The device and options must be set before the error check, and the check
        /// must come before Prepare and Burn, so that a setup error stops the burn. A setup error
        /// reports WriteDone with Error set and returns false without burning.
        /// </summary>
        private bool Grabar()
        {

            MCDB.Device = GetActivateUnit().Letter;
            MCDB.OptionEjectAfterBurn = ejectAfterBurn;
            MCDB.OptionVerifyAfterBurn = verifyAfterBurn;
            MCDB.OptionFinalize = finalice;

            // A nonzero last session, for example 3, is imported as session 3 so that the new data
            // joins the existing ones. With 0 the previous import option is left unchanged.
            int session = MCDB.GetMediumInfoLastSession();
            if (session != 0)
               MCDB.OptionSessionToImport = (short)session;

            MCDB.OptionVolumeLabel = this.Compilacion.NameCD;

            int error = MCDB.GetLastError();
            if (error != 0)
            {
                if (WriteDone != null)
                {
                    JobDoneEventArgs args = new JobDoneEventArgs();
                    args.Error = true;
                    args.ErrorText = "Error while preparing burn";
                    WriteDone(this, args);
                }
                return false;
            }

            MCDB.Prepare();

            MCDB.Burn();

            return true;
        }

        #endregion
        #region "Methods eventos"
        // MCDB es el mismo objeto. Igual que la forma del Form2.vb -> foxBurner = burner

        private void MCDB_ProcessEvent(object sender, ProcessEventArgs e)
        {
            // Each burner value is cast to int before being passed to ProgressEventArgs.
            if (Progress != null)
                Progress(this, new ProgressEventArgs((int)e.ImageSize, (int)e.Percent,(int)e.Percent,
                (int)e.DeviceBuffer,(int)e.Cache));
            
        }

        private void MCDB_InfoTextEvent(object sender, FoxBurnerNet.InfoTextEventArgs e)
        {
            int error = MCDB.GetLastError();
            if (InfoText != null)
                InfoText(this, new InfoTextEventArgs(e.InfoText, e.Level));
            
        }

        /// <summary>
        /// A null error text becomes "". Error is true if either the code is nonzero or the text is
        /// non-empty: code 0 with "" reports success, while code 0 with any text reports failure.
        /// </summary>
        private void MCDB_BurnDoneEvent(object sender, BurnDoneEventArgs e)
        {
            if (WriteDone != null)
            {
                JobDoneEventArgs args = new JobDoneEventArgs();
                args.ErrorText = e.Error == null ? "" : e.Error;
                args.ErrorCode = MCDB.GetLastError();
                args.Error = args.ErrorCode != 0 || args.ErrorText != string.Empty;
                WriteDone(this, args);
            }
        }

        /// <summary>
        /// Here only a non-null e.Error marks failure, so an empty string still sets Error to true.
        /// The burner's error code is not read.
        /// </summary>
        private void MCDB_EraseDoneEvent(object sender, EraseDoneEventArgs e)
        {
            if (EraseDone != null)
            {
                JobDoneEventArgs args = new JobDoneEventArgs();
                
                if (e.Error != null)
                { 
                    args.Error = true;
                    args.ErrorText = e.Error;
                }
                else
                {
                    args.Error = false;
                    args.ErrorText = "";
                }
                EraseDone(this, args);
            }
        }

        private void MCDB_FinalizeEvent(object sender, System.EventArgs e)
        {
            if (FinalizeDisc != null)
                FinalizeDisc(this, new EventArgs());
        }

        private void MCDB_VerifyDoneEvent(object sender, FoxBurnerNet.VerifyDoneEventArgs e)
        {

        }

        /// <summary>
        /// Verify errors are mapped exactly like BurnDone and also raise WriteDone, so a subscriber
        /// can receive WriteDone from either path.
        /// </summary>
        private void MCDB_VerifyErrorEvent(object sender, FoxBurnerNet.VerifyErrorEventArgs e)
        {
            if (WriteDone != null)
            {
                JobDoneEventArgs args = new JobDoneEventArgs();
                args.ErrorText = e.Error == null ? "" : e.Error;
                args.ErrorCode = MCDB.GetLastError();
                args.Error = args.ErrorCode != 0 || args.ErrorText != string.Empty;
                WriteDone(this, args);
            }
        }
        #endregion
    }
}
