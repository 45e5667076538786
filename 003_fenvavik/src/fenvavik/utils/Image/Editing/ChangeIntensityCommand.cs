/*
 * Holds one intensity value for the correction list, hands it with the image to the shared ImProc
 * on Process, and formats it with the intensity locale string.
 */
using System;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
    [Serializable]
    [XmlRoot("ChangeIntensityCommand", Namespace = "", IsNullable = true)]
	public class ChangeIntensityCommand: BaseCommand
	{
		int val;

        public int Intensity
		{
			get{return val;}
            // Values outside -1000..1000 are dropped and the old value kept, e.g. setting -1001
            // leaves it unchanged.
            set { if (value >=-1000  && value <=1000 ) val = value; }
		}

        public ChangeIntensityCommand()
            : base(CommandType.ChangeIntensity)
        {
		}

        public ChangeIntensityCommand(int intensity)
            : this()
		{
			val=intensity;
		}

		public override void Process(IRasterImage im)
		{
			ImProc.ChangeBrightness(val,im);
		}

        public override string ToString()
        {
            return String.Format(CommandLocales.LocaleChangeIntensity,Intensity); 
        }

        public override BaseCommand Clone()
        {
            return new ChangeIntensityCommand(val);
        }
    }
}
