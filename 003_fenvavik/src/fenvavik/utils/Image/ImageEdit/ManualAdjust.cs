/*
 * Describes one manual adjustment as a ManualCommand kind and a double amount, tagged
 * MANUALADJUST. The constructor stores the amount in val and also in the private field for its
 * kind; Value and Comando expose val and the kind.
 */
namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Encapsula los parámetros de ajuste manual
    /// </summary>
    public class ManualAdjust : EditCommand
    {
        public enum ManualCommand
        {
            Brightness,
            Contrast,
            Desenfoque,
            Intensidad,
            Sharpen,
            
        }
        private double dBrightness;
        private double dContrast;
        private double dDesenfoque;        
        private double dIntensity;
        private double dSharpen;
        public ManualCommand mCommand;

        public double val;
        
        public ManualAdjust(double dVal, ManualCommand type)
        {
            this.CommandType = ImageCommandType.MANUALADJUST;
            this.mCommand = type;
            this.val = dVal;
            // Only the field matching type receives dVal and the other four stay 0, e.g. (0.5,
            // Contrast) sets dContrast to 0.5 and leaves dBrightness at 0.
            switch (type)
            {
                case ManualCommand.Brightness:
                    this.dBrightness = dVal;
                    break;
                case ManualCommand.Contrast:
                    this.dContrast = dVal;
                    break;
                case ManualCommand.Desenfoque:
                    this.dDesenfoque = dVal;
                    break;
                case ManualCommand.Intensidad:
                    this.dIntensity = dVal;
                    break;
                case ManualCommand.Sharpen:
                    this.dSharpen = dVal;
                    break;
                
            }

        }

        /// <summary>
        /// Sets only the tag; the kind defaults to Brightness and the amount to 0.
        /// </summary>
        public ManualAdjust()
        {
            this.CommandType = ImageCommandType.MANUALADJUST;
        }

        public double Value
        {
            get { return val; }
            set { val = value; }
        }
        public ManualCommand Comando
        {
            get { return mCommand; }
            set { mCommand = value; }
        }
       
    }
}
