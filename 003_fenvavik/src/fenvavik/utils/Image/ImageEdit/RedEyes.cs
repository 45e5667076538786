/*
 * Holds the region for red-eye removal and the thumbnail size it refers to, tagged REDEYES; unlike
 * Crop, the rectangle is read-only after construction.
 */
using System.Drawing;

namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Encapsula los parámetros para eliminar los ojos rojos
    /// </summary>
    public class RedEyes : EditCommand
    {
        private Rectangle rc;
        public int ThumbWidth;
        public int ThumbHeight;

        public RedEyes(Rectangle rc, int ThumbWidth, int ThumbHeight)
        {
            this.ThumbWidth = ThumbWidth;
            this.ThumbHeight = ThumbHeight;
            this.rc = rc;
            this.CommandType = EditCommand.ImageCommandType.REDEYES;
        }
        public Rectangle Rectangle
        {
            get { return rc; }
        }
    }
}
