/*
 * Rotation command carrying an angle in whole degrees; Process hands ImProc.Rotate the angle times
 * 100, so 90 degrees goes as 9000, together with a resize-or-crop flag and a fill colour.
 */
using System;
using System.Xml.Serialization;
using Leadtools;

namespace fenvavik.utils.Image.Editing
{
    /// <summary>
    /// Encapsulates the values used to rotate an Image
    /// </summary>
    [Serializable]
    [XmlRoot("RotateCommand", Namespace = "", IsNullable = true)] 
    public class RotateCommand : BaseCommand
    {
        int angle;        
        /// <summary>
        /// NonSerialized, so binary serialization leaves out this field and fillColor; Clone also
        /// carries only the angle and gets these two back from the constructor as true and white.
        /// </summary>
        [NonSerialized]
        bool sizeOrCrop;

        [NonSerialized]
        System.Drawing.Color fillColor;
        public int Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        public RotateCommand() : base(CommandType.RotateCommand)
        {
            this.sizeOrCrop = true;
            this.fillColor=System.Drawing.Color.White ;
        }

        public RotateCommand(int degrees):this()
        {
            this.angle = degrees;
        }

        public override void Process(IRasterImage im)
        {
            ImProc.Rotate(im, angle * 100, sizeOrCrop, fillColor);
        }

        public override string ToString()
        {
            return String.Format(CommandLocales.LocaleRotation, angle);
        }

        public override BaseCommand Clone() { return new RotateCommand(angle); }
    }
}
