namespace GardeRio
{
    /// <summary>
    /// Types of disc. None, NONE and NoMedia are one value: no disc in the drive.
    /// </summary>
    public enum MediaTypes
    {
        None = 0,
        NONE = None,
        NoMedia = None,
        CDR,
        DVDPlusRW,
        Other
    }

    /// <summary>
    /// State of a disc.
    /// </summary>
    public enum DiscStates
    {
        BLANK,
        APPENDABLE
    }

    /// <summary>
    /// Types of burner project.
    /// </summary>
    public enum ProjectTypes
    {
        Data = 2
    }
}
