/*
 * Describes one drive: its name, maker, speeds and letter, its selection flag, and a Media object
 * for the disc in it. The fields are internal, so other code in the assembly, such as Burn's
 * selection methods, writes them directly, while outside callers get mostly read-only properties.
 * Each unit builds its own Media on the burner and drive it is given.
 */
using FoxBurnerNet;
using GardeRio.Components;

namespace GardeRio
{
    public class BurnUnit
    {
        #region " Private Members "
        private Burner MCDB;
        private CDDrive cdDrive;

        internal Media media;
        /// <summary>
        /// Only code inside the assembly changes this; Burn's selection methods clear the other
        /// units before setting one.
        /// </summary>
        internal bool isSelected = false;
        internal string description = "";
        internal bool isBurner = false;
        internal int maxWriteSpeed = 0;
        internal int maxReadSpeed = 0;
        internal string name = "";
        internal string manufacturer = "";
        internal string deviceID = "";
        internal string drive = "";
        /// <summary>
        /// Compared case-insensitively by Burn and passed to Convert.ToChar, so it has to be a
        /// single character such as "D".
        /// </summary>
        internal string letter = "";
        /// <summary>
        /// Backs the ID property that SetActiveUnit(int) matches against.
        /// </summary>
        internal int Id = 0;
        #endregion

        #region " Constructor/Destructor "
        public BurnUnit(Burner mcdb, CDDrive cdDrive)
        {
            this.MCDB = mcdb;
            this.cdDrive = cdDrive;
            media = new Media(MCDB,cdDrive);
        }
        #endregion

        #region " Properties "
        public bool IsSelected
        {
            get { return isSelected; }
           
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool IsBurner
        {
            get { return isBurner; }
        }

        public int MaxWriteSpeed
        {
            get { return maxWriteSpeed; }           
        }

        public int MaxReadSpeed
        {
            get { return maxReadSpeed; }
        }

        /// <summary>
        /// Unlike the other properties, Disc can be replaced from outside the assembly.
        /// </summary>
        public Media Disc
        {
            get { return media; }
            set { media = value; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Manufacturer
        {
            get { return manufacturer; }
        }

        public string DeviceID
        {
            get { return deviceID; }
        }

        public string Drive
        {
            get { return drive; }
        }

        public string Letter
        {
            get { return letter; }
        }

        public int ID
        {
            get { return Id; }
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Returns Name, which is empty until the field is filled in.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
        #endregion
    }
}
