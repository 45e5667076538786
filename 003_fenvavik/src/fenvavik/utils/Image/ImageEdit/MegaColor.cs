/*
 * Holds red, green and blue amounts for colour calibration against an image, tagged MEGACOLOR by
 * the three-value constructor.
 */
using System;
using Leadtools.ImageProcessing.Color;

namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Encapsula los parámetros para la calibración de color
    /// mediante imagen
    /// </summary>
    [Serializable]
    public class MegaColor : EditCommand
    {
        private double rval;
        private double gval;
        private double bval;
        /// <summary>
        /// Leaves all three amounts at 0 and CommandType at REDEYES, its default.
        /// </summary>
        public MegaColor()
        {
        }
        SelectiveColorCommand command = new SelectiveColorCommand();
        public MegaColor(double red, double green, double blue)
        {
            rval = red;
            gval = green;
            bval = blue;
            this.CommandType = ImageCommandType.MEGACOLOR;
        }
        public double ValueRed
        {
            get { return rval; }
            set { rval = value; }
        }
        public double ValueGreen
        {
            get { return gval; }
            set { gval = value; }
        }
        public double ValueBlue
        {
            get { return bval; }
            set { bval = value; }
        }
    }
}
