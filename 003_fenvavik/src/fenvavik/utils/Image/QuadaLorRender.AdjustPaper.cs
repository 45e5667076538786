using System;
using System.Drawing;

namespace fenvavik.utils.Image
{
    public partial class QuadaLorRender
    {
        /// <summary>
        /// Draws the whole image inside the border and fits the paper to it: KeepWidth keeps the
        /// paper width and takes the height from the image, KeepHeight does the reverse. Returns
        /// true when the paper size changed, with the new pixel size in finalSize.
        /// </summary>
        private bool RenderAdjustPaperToImageGdiPlus(Graphics g, Size canvasSize, Bitmap image, int dpi, int borderWidth, Color borderColor, ImageToPaperAdjust adjust, out Size finalSize)
        {
            int borderPixelWidth = (int)(borderWidth / 25.4d * dpi);
            RotateImage(canvasSize, image);
            finalSize = canvasSize;
            if (adjust == ImageToPaperAdjust.AdjustPaperToImageSizeKeepWidth)
            {
                int innerWidth = canvasSize.Width - 2 * borderPixelWidth;
                finalSize.Height = (int)Math.Round((double)innerWidth * image.Height / image.Width) + 2 * borderPixelWidth;
            }
            else
            {
                int innerHeight = canvasSize.Height - 2 * borderPixelWidth;
                finalSize.Width = (int)Math.Round((double)innerHeight * image.Width / image.Height) + 2 * borderPixelWidth;
            }
            DrawImageSameRatio(g, image, borderPixelWidth, finalSize);
            DrawBorder(g, finalSize, borderPixelWidth, borderColor);
            return finalSize != canvasSize;
        }
    }
}
