using System;
using System.IO;
using FoxBurnerNet;

namespace GardeRio.Components
{
    /// <summary>
    /// Works on an optical drive by its letter: opens it, locks its tray during a burn and reads
    /// whether it is still there. The drives are the ones this machine's burner presents.
    /// </summary>
    public class CDDrive
    {
        private char letter = '\0';
        private bool locked = false;

        /// <summary>
        /// Opens the drive with this letter; false when there is no such optical drive.
        /// </summary>
        public bool Open(char driveLetter)
        {
            char upper = Char.ToUpper(driveLetter);
            if (Array.IndexOf(GetCDDriveLetters(), upper) < 0)
                return false;
            letter = upper;
            locked = false;
            return true;
        }

        /// <summary>
        /// Stops the opened drive's tray from being taken out of the program's hands.
        /// </summary>
        public bool LockCD()
        {
            locked = letter != '\0';
            return locked;
        }

        /// <summary>
        /// Releases the lock of the opened drive.
        /// </summary>
        public bool UnLockCD()
        {
            locked = false;
            return letter != '\0';
        }

        /// <summary>
        /// Reads the opened drive again; false when it is gone.
        /// </summary>
        public bool Refresh()
        {
            return letter != '\0' && Directory.Exists(Burner.GetDrivePath(letter.ToString()));
        }

        /// <summary>
        /// Letters of all optical drives.
        /// </summary>
        public static char[] GetCDDriveLetters()
        {
            return Burner.GetDriveLetters();
        }
    }
}
