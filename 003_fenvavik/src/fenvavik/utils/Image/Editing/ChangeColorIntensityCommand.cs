/*
 * Holds a colour balance as red, green and blue arrays indexed by Tonality, each value in
 * -100..100, plus a preserve-luminance flag, and passes them to ImProc.ColorIntensityBalance when
 * processed; ImageCorrectionList edits one instance through its ChangeRed-style methods.
 */
using System;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
	[Serializable]
	[XmlRoot ("ChangeColorIntensity",Namespace ="",IsNullable=true)]
	public class ChangeColorIntensityCommand:BaseCommand
	{
		public enum Tonality{HighLights=0, MidTones=1, Shadows=2}
	
		int[] reds;
		int[] greens;
		int[] blues;
		bool preserveLuminance;
	
		/// <summary>
		/// Accepts only a three-element array whose values all pass Check, and copies it; anything
		/// else, including null, is ignored and the old array stays. Example: {10,0,-5} is copied,
		/// {10,0,150} leaves reds unchanged.
		/// </summary>
		public int[] RedValues
		{
			// Returns the stored array itself, so element writes by callers change this command in
			// place.
			get {return reds;}
			set 
			{                
                if (value != null && value.Length==3 && Check(value))
				{
					reds=new int[3];
					for (int i=0;i<value.Length;i++)
					{
						reds[i]=value[i];
					}
				}
			}
		}
		public int[] GreenValues
		{
            get { return greens; }
            set
            {
                if (value != null && value.Length == 3 &&  Check(value))
                {
                    greens = new int[3];
                    for (int i = 0; i < value.Length; i++)
                    {
                        greens[i] = value[i];
                    }
                }
            }
		}
		public int[] BlueValues
		{
			get {return blues;}
			set 
			{                
                if (value != null && value.Length == 3 && Check(value) )
				{
					blues=new int[3];
					for (int i=0;i<value.Length;i++)
					{
						blues[i]=value[i];
					}
				}
			}
		}

		public bool PreserveLuminance
		{
			get {return preserveLuminance;}
			set {preserveLuminance=value;}
		}
		/// <summary>
		/// Starts with all nine values at zero and luminance preserved.
		/// </summary>
		public ChangeColorIntensityCommand():base(CommandType.ChangeColorIntensityCommand)
		{
			reds=new int[3];
			greens=new int[3];
			blues=new int[3];
			preserveLuminance=true;
		}
		public ChangeColorIntensityCommand (int[] reds, int[] greens, int[] blues, bool preserve):this()
		{
            this.RedValues = reds;
            this.GreenValues=greens;
            this.BlueValues=blues;
			this.preserveLuminance=preserve;
		}


        /// <summary>
        /// Reads indexes 0 to 2, so callers must pass at least three elements; the setters test
        /// Length before calling.
        /// </summary>
        internal bool Check(int[] vals)
        {
            return vals[0] <=100 && vals[0] >=-100 && vals[1] <=100 && vals[1]>=-100 && vals[2]<=100 && vals[2] >=-100 ;
            
        }

		public override void Process(IRasterImage im)
		{

			ImProc.ColorIntensityBalance(reds,greens,blues,preserveLuminance,im);

		}
        public override string ToString()
        {
            // Arguments go highlights first, then midtones, then shadows, each as red, green,
            // blue, matching the format string.
            return String.Format(CommandLocales.LocaleColorIntensityCommand, new object[] { reds[0], greens[0], blues[0],
                reds[1],greens[1],blues[1],
                reds[2],
                greens[2], 
                blues[2],
                preserveLuminance});
        }

        public override BaseCommand Clone()
        {
            // The setters copy each array, so the clone shares no arrays with this instance.
            return new ChangeColorIntensityCommand(RedValues, GreenValues, BlueValues, preserveLuminance);
        }
	}
}
