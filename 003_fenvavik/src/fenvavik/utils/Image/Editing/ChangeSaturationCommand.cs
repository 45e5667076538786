/*
 * Holds one saturation value and passes it with the image to ImProc.SaturateImage; Clone copies
 * only that value.
 */
using System;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
	[Serializable]
	[XmlRoot ("ChangeSaturationCommand",Namespace ="",IsNullable=true)]
	public class ChangeSaturationCommand:BaseCommand
	{
		int val;

		public int Saturation
		{
			get{return val;}
            // Setting a value outside -1000..1000 does nothing; 0, the default from the
            // parameterless constructor, is within range.
            set { if (value >=-1000  && value <=1000 ) val = value; }
		}

		public ChangeSaturationCommand():base(CommandType.ChangeSaturation)
		{
		}

		public ChangeSaturationCommand(int saturation)
            : this()
		{
			val=saturation;
		}

		public override void Process(IRasterImage im)
		{
			ImProc.SaturateImage(val,im);
		}

        public override string ToString()
        {
            return String.Format(CommandLocales.LocaleChangeSaturation, val); 
        }

        public override BaseCommand Clone()
        {
            return new ChangeSaturationCommand(val);
        }
	}
}
