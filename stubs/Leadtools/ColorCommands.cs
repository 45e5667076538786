// Replacement for the Leadtools imaging SDK (Leadtools.ImageProcessing.Color namespace): the
// option types the image editor keeps; the work itself is done by fenvavik.utils.Image.ImageProcessing.
using System;

namespace Leadtools.ImageProcessing.Color
{
    /// <summary>Kind of automatic level correction: Level stretches each channel on its own,
    /// Contrast stretches all channels together.</summary>
    public enum AutoColorLevelCommandType { Level, Contrast }

    /// <summary>
    /// Options of the automatic level correction.
    /// </summary>
    [Flags]
    public enum AutoColorLevelCommandFlags { None = 0 }

    /// <summary>
    /// Selective colour settings; held by the colour edits, carries no values.
    /// </summary>
    [Serializable]
    public class SelectiveColorCommand
    {
    }
}
