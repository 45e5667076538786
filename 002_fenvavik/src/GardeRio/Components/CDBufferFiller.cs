namespace GardeRio.Components
{
    using System;

    /// <summary>
    /// Summary description for CDBufferFiller.
    /// </summary>
    public class CDBufferFiller
    {
        private byte[] BufferArray = null;
        private int WritePosition;

        /// <summary>
        /// Saves the incoming data from the CD into the (behind the scene) Buffer
        /// </summary>
        /// <param name="aBuffer">The base buffer that will be filled</param>
        public CDBufferFiller(byte[] aBuffer)
        {
            // Kept by reference and never resized, so the caller reads the collected data from its
            // own array.
            BufferArray = aBuffer;
            WritePosition = 0;
        }

        /// <summary>
        /// Reads a sector from the CD drive and copies it into the internal buffer
        /// </summary>
        /// <param name="ea">Has a copy of the sector read from the CD</param>
        public void OnCdDataRead(object sender, FoxBurnerNet.DataReadEventArgs ea)
        {
            // Appends each read at WritePosition. For example, two 2048-byte reads leave
            // WritePosition at 4096. BlockCopy throws if the array cannot hold all the data.
            Buffer.BlockCopy(ea.Data, 0, BufferArray, WritePosition, (int)ea.DataSize);
            WritePosition += (int)ea.DataSize;
        }
    }
}
