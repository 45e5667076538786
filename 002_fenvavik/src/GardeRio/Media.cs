using FoxBurnerNet;
using GardeRio.Components;

namespace GardeRio
{
    /// <summary>
    /// The disc in the burner's current drive.
    /// </summary>
    public class Media
    {
        private Burner MCDB;
        private CDDrive cdDrive;

        public Media(Burner mcdb, CDDrive cdDrive)
        {
            this.MCDB = mcdb;
            this.cdDrive = cdDrive;
        }

        /// <summary>
        /// Type of the disc; None when there is no disc.
        /// </summary>
        public MediaTypes MediaType
        {
            get
            {
                switch (MCDB.GetMediumInfoType())
                {
                    case "BS_NDEF": return MediaTypes.None;
                    case "CD-R": return MediaTypes.CDR;
                    case "DVD+RW": return MediaTypes.DVDPlusRW;
                    default: return MediaTypes.Other;
                }
            }
        }

        /// <summary>
        /// BLANK when nothing has been burned on the disc.
        /// </summary>
        public DiscStates State
        {
            get { return MCDB.GetMediumInfoLastSession() == 0 ? DiscStates.BLANK : DiscStates.APPENDABLE; }
        }
    }
}
