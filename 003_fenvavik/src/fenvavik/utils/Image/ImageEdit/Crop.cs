/*
 * EditCommand is the shared base of the ImageEdit parameter classes and holds only an
 * ImageCommandType that each subclass constructor sets; Crop stores a crop rectangle together with
 * the thumbnail width and height it was drawn against.
 */
using System.Drawing;

namespace fenvavik.utils.Image.ImageEdit
{
    public abstract class EditCommand
    {    
        /// <summary>
        /// Member order fixes the numeric values; REDEYES is 0 and is what CommandType holds until
        /// a constructor assigns another.
        /// </summary>
        public enum ImageCommandType
        {
            REDEYES,
            CROP,
            GRAYSCALE,
            SEPIA,
            MANUALADJUST,
            AUTOADJUST,
            ROTATE,
            COLORS,
            HISTOGRAMCONTRAST,
            MEGACOLOR
        };

        private ImageCommandType commandType;

        public ImageCommandType CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }
    }
    /// <summary>
    /// Encapsula los parámetros del recorte
    /// </summary>
    public class Crop : EditCommand
    {

        private Rectangle rc;
        public int ThumbWidth;
        public int ThumbHeight;
        
        public Crop(Rectangle rc, int ThumbWidth, int ThumbHeight )
        {
            this.CommandType = EditCommand.ImageCommandType.CROP;
            this.rc = rc;
            this.ThumbWidth = ThumbWidth;
            this.ThumbHeight = ThumbHeight;
        }
        public Rectangle Rectangle
        {
            get { return rc; }
            set { rc = value; }
        }
    }
}
