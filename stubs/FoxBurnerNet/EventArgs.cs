// Stand-in for the FoxBurnerNet burning SDK: the arguments of the events its Burner raises.
using System;

namespace FoxBurnerNet
{
    /// <summary>
    /// Progress of a burn.
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        /// <summary>Bytes of the whole image.</summary>
        public long ImageSize;
        /// <summary>Part of the image written, from 0 to 100.</summary>
        public int Percent;
        /// <summary>Fill of the drive's buffer, from 0 to 100.</summary>
        public int DeviceBuffer;
        /// <summary>Fill of the burner's cache, from 0 to 100.</summary>
        public int Cache;

        /// <summary>Progress of a burn.</summary>
        public ProcessEventArgs(long imageSize, int percent, int deviceBuffer, int cache)
        {
            ImageSize = imageSize;
            Percent = percent;
            DeviceBuffer = deviceBuffer;
            Cache = cache;
        }
    }

    /// <summary>
    /// A message of the burner.
    /// </summary>
    public class InfoTextEventArgs : EventArgs
    {
        /// <summary>The message.</summary>
        public string InfoText;
        /// <summary>0 for information, 1 for a warning, 2 for an error.</summary>
        public int Level;

        /// <summary>A message of the burner.</summary>
        public InfoTextEventArgs(string infoText, int level)
        {
            InfoText = infoText;
            Level = level;
        }
    }

    /// <summary>
    /// End of a job; Error is null when it went well.
    /// </summary>
    public class JobEventArgs : EventArgs
    {
        /// <summary>Text of the error, null when the job went well.</summary>
        public string Error;

        /// <summary>End of a job.</summary>
        public JobEventArgs(string error)
        {
            Error = error;
        }
    }

    /// <summary>End of a burn.</summary>
    public class BurnDoneEventArgs : JobEventArgs
    {
        /// <summary>End of a burn.</summary>
        public BurnDoneEventArgs(string error) : base(error) { }
    }

    /// <summary>End of an erase.</summary>
    public class EraseDoneEventArgs : JobEventArgs
    {
        /// <summary>End of an erase.</summary>
        public EraseDoneEventArgs(string error) : base(error) { }
    }

    /// <summary>End of a verify that found the disc as burned.</summary>
    public class VerifyDoneEventArgs : JobEventArgs
    {
        /// <summary>End of a good verify.</summary>
        public VerifyDoneEventArgs() : base(null) { }
    }

    /// <summary>A verify that found a file other than burned.</summary>
    public class VerifyErrorEventArgs : JobEventArgs
    {
        /// <summary>A failed verify.</summary>
        public VerifyErrorEventArgs(string error) : base(error) { }
    }

    /// <summary>
    /// Data read from a disc.
    /// </summary>
    public class DataReadEventArgs : EventArgs
    {
        /// <summary>The bytes read.</summary>
        public byte[] Data;
        /// <summary>How many bytes of Data hold what was read.</summary>
        public int DataSize;

        /// <summary>Data read from a disc.</summary>
        public DataReadEventArgs(byte[] data, int dataSize)
        {
            Data = data;
            DataSize = dataSize;
        }
    }
}
