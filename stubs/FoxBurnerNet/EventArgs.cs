// Stand-in for the FoxBurnerNet burning SDK: the arguments of the events its Burner raises.
using System;

namespace FoxBurnerNet
{
    /// <summary>
    /// Progress of a burn.
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        public long ImageSize;
        public int Percent;
        public int DeviceBuffer;
        public int Cache;

        /// <summary>
        /// Progress of a burn.
        /// </summary>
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
        public string InfoText;
        public int Level;

        /// <summary>
        /// A message of the burner.
        /// </summary>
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
        public string Error;

        /// <summary>
        /// End of a job.
        /// </summary>
        public JobEventArgs(string error)
        {
            Error = error;
        }
    }

    /// <summary>
    /// End of a burn.
    /// </summary>
    public class BurnDoneEventArgs : JobEventArgs
    {
        /// <summary>
        /// End of a burn.
        /// </summary>
        public BurnDoneEventArgs(string error) : base(error) { }
    }

    /// <summary>
    /// End of an erase.
    /// </summary>
    public class EraseDoneEventArgs : JobEventArgs
    {
        /// <summary>
        /// End of an erase.
        /// </summary>
        public EraseDoneEventArgs(string error) : base(error) { }
    }

    /// <summary>
    /// End of a verify that found the disc as burned.
    /// </summary>
    public class VerifyDoneEventArgs : JobEventArgs
    {
        /// <summary>
        /// End of a good verify.
        /// </summary>
        public VerifyDoneEventArgs() : base(null) { }
    }

    /// <summary>
    /// A verify that found a file other than burned.
    /// </summary>
    public class VerifyErrorEventArgs : JobEventArgs
    {
        /// <summary>
        /// A failed verify.
        /// </summary>
        public VerifyErrorEventArgs(string error) : base(error) { }
    }

    /// <summary>
    /// Data read from a disc.
    /// </summary>
    public class DataReadEventArgs : EventArgs
    {
        public byte[] Data;
        public int DataSize;

        /// <summary>
        /// Data read from a disc.
        /// </summary>
        public DataReadEventArgs(byte[] data, int dataSize)
        {
            Data = data;
            DataSize = dataSize;
        }
    }
}
