using System;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
    /// <summary>
    /// Este comando intenta imitar la corrección de brillo que tiene Leadtools
    /// </summary>
    [Serializable]	
    [XmlRoot ("ChangeBrightness",Namespace ="",IsNullable=true)]
    public class ChangeBrightnessCommand:BaseCommand
    {
        int val;

        /// <summary>
        /// Obtiene o establece el brillo en la imagen
        /// </summary>
        public int Brightness
        {
            get { return val; }
            // Values outside -1000..1000 are ignored and the previous brightness is kept.
            set { if (value >= -1000 && value <=1000) val = value ; } //si el nuevo valor de brillo no esta en el rango no lo actualiza
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeBrightnessCommand():base(CommandType.ChangeBrightness)
        {
        }

        /// <summary>
        /// Constructor con parámetro
        /// </summary>
        /// <param name="brightness">Brillo</param>
        public ChangeBrightnessCommand(int brightness):this()
        {
            // Sets the field directly, without going through the property.
            val=brightness;
        }

        public override void Process(IRasterImage im)
        {          
            ImProc.ChangeBrightness(val, im);
        }

        public override string ToString()
        { 
            // The text comes from a CommandLocales template that has one placeholder.
            return String.Format (CommandLocales.LocaleChangeBrightness,val); 
        }

        public override BaseCommand Clone()
        {
            return new ChangeBrightnessCommand(val);
        }
    }
}
