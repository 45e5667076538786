using FoxBurnerNet;

namespace GardeRio
{
    /// <summary>
    /// Makes the burner the burning classes work with.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// A Burn over this machine's burner.
        /// </summary>
        public Burn CreateInstanceBurner()
        {
            return new Burn(new Burner());
        }
    }
}
