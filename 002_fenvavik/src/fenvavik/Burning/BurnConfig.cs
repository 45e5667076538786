using System;

namespace fenvavik.Burning
{
    /// <summary>
    /// Holds the configuration related to the burning
    /// </summary>
    [Serializable]
    public class BurnConfig
    {
        /// <summary>
        /// Maximum size for a CD in bytes
        /// </summary>
        public long MaxCD = 700000000;
        /// <summary>
        /// Maximum size for a DVD for our measures
        /// </summary>
        public long MaxDVD = 4700000000;
    }
}
