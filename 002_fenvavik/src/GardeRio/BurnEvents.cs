/*
 * Defines the delegates and event argument types that report a burn's progress, the end of a burn
 * or erase job, and messages of the burner. Writing and erasing both end with a JobDoneEventArgs.
 */
using System;

namespace GardeRio
{
    public delegate void ProgressHandler(object sender, ProgressEventArgs e);
    public delegate void WriteDoneHandler(object sender, JobDoneEventArgs e);
    public delegate void EraseDoneHandler(object sender, JobDoneEventArgs e);
    /// <summary>
    /// Takes plain EventArgs, so the handler gets no data beyond the sender.
    /// </summary>
    public delegate void FinalizeHandler(object sender, EventArgs e);
    public delegate void InfoTextHandler(object sender, InfoTextEventArgs e);

    /// <summary>
    /// Progress of a burn.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int progressPerCent;

        /// <summary>
        /// Of the five values, only progressPerCent is kept, and ProgressPerCent reads it back.
        /// </summary>
        public ProgressEventArgs(int imageSize, int imagePerCent, int progressPerCent, int deviceBuffer, int cache)
        {
            this.progressPerCent = progressPerCent;
        }

        /// <summary>
        /// Part of the disc written, from 0 to 100.
        /// </summary>
        public int ProgressPerCent
        {
            get { return progressPerCent; }
        }
    }

    /// <summary>
    /// End of a burn or an erase.
    /// </summary>
    public class JobDoneEventArgs : EventArgs
    {
        /// <summary>
        /// A new instance reports success, with no error, empty text and code 0, until the setters
        /// change these fields.
        /// </summary>
        private bool error = false;
        private string errorText = "";
        private int errorCode = 0;

        public bool Error
        {
            get { return error; }
            set { error = value; }
        }

        public string ErrorText
        {
            get { return errorText; }
            set { errorText = value; }
        }

        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }
    }

    /// <summary>
    /// A message of the burner.
    /// </summary>
    public class InfoTextEventArgs : EventArgs
    {
        public InfoTextEventArgs(string text, int level)
        {
        }
    }
}
