/*
 * Pairs a numeric amount with one of eight colour channels for a colour adjustment; the
 * two-argument constructor tags it as COLORS.
 */
using System;
using Leadtools.ImageProcessing.Color;

namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Encapsula los parámetros de ajuste de color por componente RGB
    /// </summary>
    [Serializable]
    public class Colors : EditCommand
    {
        public enum ColorType
        {
            Red,
            Green,
            Blue,
            White,
            Cyan,
            Magenta,
            Yellow,
            Black
        };

        private double val;
        private ColorType colorType;

        /// <summary>
        /// Leaves Value at 0, Color at Red and CommandType at REDEYES, the zero member of each
        /// type.
        /// </summary>
        public Colors()
        {

        }

        public Colors(double dVal, ColorType c)
        {
            this.colorType = c;
            this.val = dVal;
            this.CommandType = ImageCommandType.COLORS;
        }

        public double Value
        {
            get { return val; }
            set { val = value; }
        }

        public ColorType Color
        {
            get { return colorType; }
            set { colorType = value; }
        }
        SelectiveColorCommand command = new SelectiveColorCommand();
    }
}
