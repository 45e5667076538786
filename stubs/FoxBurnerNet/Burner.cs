// Stand-in for the FoxBurnerNet burning SDK and the drives it drives. Each drive is a folder named
// by its letter under DrivesRoot (a temporary folder by default); a disc is what that folder holds.
// Beside it, "<letter>.disc" describes the disc in the drive (medium type, sessions, closed, label;
// no file: no disc) and "<letter>.tray" is there while the tray is open. AddFile/AddDir/CreateFolder
// compile the project, Prepare and Burn copy it into the folder with progress and burn-done events,
// Erase empties it.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace FoxBurnerNet
{
    /// <summary>
    /// A burner: the project to burn and the drive it burns on (Device).
    /// </summary>
    public class Burner
    {
        /// <summary>
        /// How a source path is kept on the disc.
        /// </summary>
        public enum SavePathOption
        {
            BS_DONT_SAVE_PATH
        }

        public delegate void ProcessEventHandler(object sender, ProcessEventArgs e);
        public delegate void InfoTextEventHandler(object sender, InfoTextEventArgs e);
        public delegate void BurnDoneEventHandler(object sender, BurnDoneEventArgs e);
        public delegate void EraseDoneEventHandler(object sender, EraseDoneEventArgs e);
        public delegate void FinalizeEventHandler(object sender, EventArgs e);
        public delegate void VerifyDoneEventHandler(object sender, VerifyDoneEventArgs e);
        public delegate void VerifyErrorEventHandler(object sender, VerifyErrorEventArgs e);

        public event ProcessEventHandler ProcessEvent;
        public event InfoTextEventHandler InfoTextEvent;
        public event BurnDoneEventHandler BurnDoneEvent;
        public event EraseDoneEventHandler EraseDoneEvent;
        public event FinalizeEventHandler FinalizeEvent;
        public event VerifyDoneEventHandler VerifyDoneEvent;
        public event VerifyErrorEventHandler VerifyErrorEvent;

        /// <summary>
        /// The folder that holds one folder per drive. When it does not exist it is made with drive E.
        /// </summary>
        public static string DrivesRoot = Path.Combine(Path.GetTempPath(), "FoxBurnerNet");

        private static readonly string[] Errors = { "", "No disc in the drive", "The disc is closed",
            "Not enough space on the disc", "The disc is not rewritable", "The project is not prepared" };

        public bool OptionEjectAfterBurn;
        public bool OptionVerifyAfterBurn;
        public bool OptionFinalize;
        public short OptionSessionToImport;
        public string OptionVolumeLabel = "";

        private string device = "";
        // { source file, or null for a folder; path on the disc }
        private ArrayList entries = new ArrayList();
        private long imageSize;
        private bool prepared;
        private bool aborted;
        private int lastError;

        #region Drives
        /// <summary>
        /// Letters of the drives, in order.
        /// </summary>
        public static char[] GetDriveLetters()
        {
            if (!Directory.Exists(DrivesRoot))
                Directory.CreateDirectory(Path.Combine(DrivesRoot, "E"));
            ArrayList letters = new ArrayList();
            foreach (string dir in Directory.GetDirectories(DrivesRoot))
            {
                string name = Path.GetFileName(dir);
                if (name.Length == 1 && Char.IsLetter(name[0]))
                    letters.Add(Char.ToUpper(name[0]));
            }
            letters.Sort();
            return (char[])letters.ToArray(typeof(char));
        }

        /// <summary>
        /// The folder that is the root of the disc in drive letter.
        /// </summary>
        public static string GetDrivePath(string letter)
        {
            return Path.Combine(DrivesRoot, letter.ToUpper());
        }

        /// <summary>
        /// Puts a blank disc of mediumType ("CD-R", "CD-RW", "DVD-R", "DVD+RW") in the drive and closes its tray.
        /// </summary>
        public static void InsertDisc(string letter, string mediumType)
        {
            string path = GetDrivePath(letter);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            File.Delete(path + ".tray");
            WriteMedium(path, mediumType, 0, false, "");
        }

        private static void WriteMedium(string path, string type, int sessions, bool closed, string label)
        {
            File.WriteAllLines(path + ".disc", new string[] { type, sessions.ToString(), closed.ToString(), label });
        }

        private static long Capacity(string mediumType)
        {
            return mediumType.StartsWith("DVD") ? 4700372992 : 737280000;
        }
        #endregion

        #region Device
        public string Device
        {
            get { return device; }
            set { device = value == null ? "" : value.ToUpper(); }
        }

        private string DrivePath
        {
            get { return device == "" ? null : GetDrivePath(device); }
        }

        // type, sessions, closed, label; null when there is no disc or the tray is open
        private string[] Medium()
        {
            string path = DrivePath;
            if (path == null || File.Exists(path + ".tray") || !File.Exists(path + ".disc"))
                return null;
            return File.ReadAllLines(path + ".disc");
        }

        /// <summary>
        /// Number of drives.
        /// </summary>
        public int GetDevicesNo(bool burnersOnly)
        {
            return GetDriveLetters().Length;
        }

        /// <summary>
        /// Name of drive index, starting with its letter.
        /// </summary>
        public string GetDevicesDevice(short index)
        {
            return String.Format("{0}: STANDIN FOLDER BURNER", GetDriveLetters()[index]);
        }

        public string GetDeviceInformationProductID() { return device == "" ? "" : "FOLDER BURNER"; }
        public string GetDeviceInformationProductRev() { return device == "" ? "" : "1.0"; }
        public string GetDeviceInformationVendorID() { return device == "" ? "" : "STANDIN"; }
        public int GetMaxReadSpeed() { return device == "" ? 0 : 48; }
        public int GetMaxBurnSpeed() { return device == "" ? 0 : 24; }

        /// <summary>
        /// Test write (0x8000) and underrun protection (0x10000).
        /// </summary>
        public int GetDeviceCapabilities() { return device == "" ? 0 : 0x18000; }

        /// <summary>
        /// Type of the disc in the drive, "BS_NDEF" when there is none.
        /// </summary>
        public string GetMediumInfoType()
        {
            string[] medium = Medium();
            return medium == null ? "BS_NDEF" : medium[0];
        }

        /// <summary>
        /// Number of the last session burned on the disc, 0 for a blank disc.
        /// </summary>
        public int GetMediumInfoLastSession()
        {
            string[] medium = Medium();
            return medium == null ? 0 : Int32.Parse(medium[1]);
        }

        /// <summary>
        /// Opens the tray.
        /// </summary>
        public void EjectDevice()
        {
            if (DrivePath != null)
                File.WriteAllText(DrivePath + ".tray", "");
        }

        /// <summary>
        /// Closes the tray.
        /// </summary>
        public void CloseDevice()
        {
            if (DrivePath != null)
                File.Delete(DrivePath + ".tray");
        }

        /// <summary>
        /// Code of the last error, 0 when there was none.
        /// </summary>
        public int GetLastError()
        {
            return lastError;
        }
        #endregion

        #region Project
        /// <summary>
        /// Starts an empty project of type (2: data).
        /// </summary>
        public void CreateProject(short type)
        {
            ClearAll();
        }

        /// <summary>
        /// Empties the project.
        /// </summary>
        public void ClearAll()
        {
            entries.Clear();
            prepared = false;
            lastError = 0;
        }

        /// <summary>
        /// Adds file srcFile to folder discFolder of the disc, as nameOnDisc or by its own name.
        /// </summary>
        public void AddFile(string srcFile, string discFolder, string nameOnDisc, bool hidden, SavePathOption option)
        {
            entries.Add(new string[] { srcFile, Join(discFolder, nameOnDisc == "" ? Path.GetFileName(srcFile) : nameOnDisc) });
        }

        /// <summary>
        /// Adds folder srcDir by its name to folder discFolder of the disc, with its files that fit mask and, if recursive, its subfolders.
        /// </summary>
        public void AddDir(string srcDir, string discFolder, string mask, int attributes, bool recursive, SavePathOption option)
        {
            string folder = Join(discFolder, Path.GetFileName(srcDir));
            entries.Add(new string[] { null, folder });
            foreach (string file in Directory.GetFiles(srcDir, mask))
                AddFile(file, folder, "", false, option);
            if (recursive)
            {
                foreach (string dir in Directory.GetDirectories(srcDir))
                    AddDir(dir, folder, mask, attributes, true, option);
            }
        }

        /// <summary>
        /// Adds an empty folder name to folder discFolder of the disc.
        /// </summary>
        public void CreateFolder(string discFolder, string name)
        {
            entries.Add(new string[] { null, Join(discFolder, name) });
        }

        private static string Join(string discFolder, string name)
        {
            return discFolder.TrimEnd('\\') + "\\" + name;
        }

        private static string OnDisc(string root, string discPath)
        {
            foreach (string part in discPath.Split('\\', '/'))
            {
                if (part != "")
                    root = Path.Combine(root, part);
            }
            return root;
        }
        #endregion

        #region Jobs
        /// <summary>
        /// Checks that the project fits on the disc in the drive.
        /// </summary>
        public void Prepare()
        {
            prepared = false;
            lastError = 0;
            string[] medium = Medium();
            if (medium == null)
                lastError = 1;
            else if (medium[2] == Boolean.TrueString)
                lastError = 2;
            if (lastError != 0)
                return;
            imageSize = 0;
            foreach (string[] entry in entries)
            {
                if (entry[0] != null)
                    imageSize += new FileInfo(entry[0]).Length;
            }
            // An imported session keeps what the disc holds.
            long held = 0;
            if (OptionSessionToImport != 0)
            {
                foreach (string file in Directory.GetFiles(DrivePath, "*", SearchOption.AllDirectories))
                    held += new FileInfo(file).Length;
            }
            if (held + imageSize > Capacity(medium[0]))
                lastError = 3;
            prepared = lastError == 0;
        }

        /// <summary>
        /// Starts burning the prepared project; BurnDoneEvent tells the end.
        /// </summary>
        public void Burn()
        {
            aborted = false;
            Start(new ThreadStart(Write));
        }

        /// <summary>
        /// Stops the burn under way.
        /// </summary>
        public void Abort()
        {
            aborted = true;
        }

        /// <summary>
        /// Starts erasing the rewritable disc in the drive; EraseDoneEvent tells the end.
        /// </summary>
        public void Erase(bool quick)
        {
            string[] medium = Medium();
            lastError = medium == null ? 1 : medium[0].IndexOf("RW") < 0 ? 4 : 0;
            Start(new ThreadStart(EraseDisc));
        }

        private void Start(ThreadStart job)
        {
            Thread thread = new Thread(job);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Write()
        {
            if (!prepared && lastError == 0)
                lastError = 5;
            if (lastError != 0)
            {
                if (BurnDoneEvent != null)
                    BurnDoneEvent(this, new BurnDoneEventArgs(Errors[lastError]));
                return;
            }
            string path = DrivePath;
            string[] medium = Medium();
            if (InfoTextEvent != null)
                InfoTextEvent(this, new InfoTextEventArgs(String.Format("Burning {0} bytes on {1}", imageSize, medium[0]), 0));
            if (OptionSessionToImport == 0)
            {
                Directory.Delete(path, true);
                Directory.CreateDirectory(path);
            }
            long done = 0;
            foreach (string[] entry in entries)
            {
                if (aborted)
                    return;
                string target = OnDisc(path, entry[1]);
                if (entry[0] == null)
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(entry[0], target, true);
                done += new FileInfo(target).Length;
                if (ProcessEvent != null)
                    ProcessEvent(this, new ProcessEventArgs(imageSize, (int)(done * 100 / Math.Max(imageSize, 1)), 100, 100));
            }
            if (OptionFinalize && FinalizeEvent != null)
                FinalizeEvent(this, EventArgs.Empty);
            WriteMedium(path, medium[0], Int32.Parse(medium[1]) + 1, OptionFinalize, OptionVolumeLabel);
            string error = null;
            if (OptionVerifyAfterBurn)
                error = Verify(path);
            if (OptionEjectAfterBurn)
                EjectDevice();
            if (BurnDoneEvent != null)
                BurnDoneEvent(this, new BurnDoneEventArgs(error));
        }

        // The failure's text, null when the disc matches the project.
        private string Verify(string path)
        {
            foreach (string[] entry in entries)
            {
                string target = OnDisc(path, entry[1]);
                if (entry[0] != null && (!File.Exists(target) || new FileInfo(target).Length != new FileInfo(entry[0]).Length))
                {
                    string error = String.Format("{0} differs on the disc", entry[1]);
                    if (VerifyErrorEvent != null)
                        VerifyErrorEvent(this, new VerifyErrorEventArgs(error));
                    return error;
                }
            }
            if (VerifyDoneEvent != null)
                VerifyDoneEvent(this, new VerifyDoneEventArgs());
            return null;
        }

        private void EraseDisc()
        {
            string error = null;
            if (lastError != 0)
                error = Errors[lastError];
            else
            {
                string path = DrivePath;
                string type = Medium()[0];
                Directory.Delete(path, true);
                Directory.CreateDirectory(path);
                WriteMedium(path, type, 0, false, "");
            }
            if (EraseDoneEvent != null)
                EraseDoneEvent(this, new EraseDoneEventArgs(error));
        }
        #endregion
    }
}
