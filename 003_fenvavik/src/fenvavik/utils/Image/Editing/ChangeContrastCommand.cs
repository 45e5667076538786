/*
 * Holds one contrast value and passes it with the image to ImProc.ChangeContrast; ToString formats
 * it with the contrast locale string.
 */
using System;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
	[Serializable]
	[XmlRoot ("ChangeContrastCommand",Namespace ="",IsNullable=true)]
	public class ChangeContrastCommand:BaseCommand
	{
		int val;

        public int Contrast
		{
			get{return val;}
            // Values outside -1000..1000 are ignored, so setting 1500 keeps the previous value;
            // the int constructor assigns val without this test.
            set { if (value >= -1000 && value <=1000 ) val = value; }
		}

        public ChangeContrastCommand(): base(CommandType.ChangeContrast)
		{
		}

        public ChangeContrastCommand(int contrast)
            : this()
		{
			val=contrast;
		}

		public override void Process(IRasterImage im)
		{
			ImProc.ChangeContrast(val, im);
		}

        public override string ToString()
        { 
            return String.Format(CommandLocales.LocaleChangeContrast,val); 
        }

        public override BaseCommand Clone()
        {
            return new ChangeContrastCommand(val);
        }
	}
}
