   /*
    * Renders a bitmap onto a printable canvas whose pixel size comes from a Sheet's paper size,
    * DPI and border. The public BitmapRenderGdiPlus overloads either load a file or take a bitmap,
    * build a canvas filled with the background color, and apply one placement mode: fit the whole
    * image inside, fill and crop, or resize the paper to the image. The fit and fill modes rotate
    * the source bitmap in place to match the canvas orientation, draw it centered within the
    * border, and then paint the border over the edges. When the paper-resizing mode reports a new
    * size, the canvas is rebuilt and the returned Sheet gets the new paper size in millimetres.
    */
   using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Leadtools.ImageProcessing.Color;
using Leadtools;
using System.IO;


namespace fenvavik.utils.Image
{
    public partial class QuadaLorRender
    {
        /// <summary>
        /// AdjustImageToPaper fits the whole image inside the border and FillImageInPaper covers
        /// the inner area and crops the overflow. The two AdjustPaperToImageSize values are handled
        /// by RenderAdjustPaperToImageGdiPlus, which may change the paper size.
        /// </summary>
        public enum ImageToPaperAdjust
        {
            AdjustImageToPaper,
            FillImageInPaper,
            AdjustPaperToImageSizeKeepWidth,
            AdjustPaperToImageSizeKeepHeight  
         }
        
        /// <summary>
        /// Tolerance on the short/long side ratios: within it the image counts as the same shape as
        /// the canvas and is stretched to the full inner area. For example, a canvas ratio of
        /// 0.6667 and an image ratio of 0.6700 differ by 0.0033, so the image is stretched.
        /// </summary>
        private const double ratioEqualOffset = 0.005d; 
        /// <summary>
        /// Optional loader; when null, the file overload loads with the GDI+ Bitmap constructor
        /// instead.
        /// </summary>
        private ImageProcessing improc = null;
     
        public QuadaLorRender()
        {
        }

        public QuadaLorRender(ImageProcessing improc)
        {
            this.improc = improc;
        }     
   
        /// <summary>
        /// Returns a bitmap with the desired paper size and the given adjust style to be printed.
        /// </summary>
        /// <param name="image">Original image</param>
        /// <param name="backColor">Components of the paper that are empty (not filled by the image)</param>
        /// <param name="paperSheet">Params of the output image</param>
        /// <param name="adjust">The image to paper adjust to apply, one of the static members of <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust"/></param>
        /// <param name="changedPaperSheet">Different if <paramref name="adjust"/> is <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepWidth"/> or <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepHeight"/> </param>
        /// <returns>Returns a bitmap with the desired paper size and the given adjust style to be printed.</returns>
        /// <exception cref="ArgumentException">Throws ArgumentException if image is too big</exception>
        public Bitmap BitmapRenderGdiPlus(Bitmap image, Color backColor, Sheet paperSheet, ImageToPaperAdjust adjust, out Sheet changedPaperSheet)
        {
            // Paper size converted to pixels at the sheet's DPI; every mode first draws onto a
            // canvas of this size.
            Size sizePixels = ImageProcessing.CalculatePixelsStatic(paperSheet.Dpi, paperSheet.PaperWidth, paperSheet.PaperHeight);
            // Only replaced by the out value of the paper-resizing mode; other modes never read
            // it.
            Size finalSize = new Size(sizePixels.Width, sizePixels.Height);
            
            // Early exit if the image has the same size as the original AND no border
            double imageSizeOffset = 1; // + - 1 pixel is ok
            // Example: a 2480x3508 canvas and a 2481x3507 image with BorderWidth 0 take this path.
            // The caller gets the very same Bitmap instance back, not a copy, and the file
            // overload relies on that when deciding what to dispose.
            if (Math.Abs(sizePixels.Width - image.Width) <= imageSizeOffset && Math.Abs(sizePixels.Height - image.Height) <= imageSizeOffset &&
                paperSheet.BorderWidth ==0)
            {
                changedPaperSheet = new Sheet(paperSheet);
                return image;
            }

            Bitmap bitmapPaper = null;
            // Kept in a variable because the rebuilt canvas for the paper-resizing mode must use
            // the same format.
            PixelFormat canvasFormat = (image.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : image.PixelFormat;
            try
            {
                // The canvas keeps the source pixel format, but an indexed one (which can't be drawn
                // on) becomes 32bpp ARGB. An oversized canvas makes GDI+ throw ArgumentException,
                // which is rethrown with a clearer message.
                bitmapPaper = new Bitmap(sizePixels.Width, sizePixels.Height, canvasFormat);
            }
            catch (ArgumentException argEx)
            {
                throw new ArgumentException("Output image is too Big", argEx);
            }
            Graphics g = Graphics.FromImage(bitmapPaper);
            // Clearing first fills everything the image won't cover, such as the bars left by the
            // fit mode, with backColor.
            g.Clear(backColor);
            bool adjustImageSize = false;
            // A value outside the listed modes draws nothing, so the blank canvas is returned.
            switch (adjust)
            {
                case ImageToPaperAdjust.AdjustImageToPaper:
                    RenderAdjustImageToPaperGdiPlus(g, sizePixels, image, paperSheet.Dpi, paperSheet.BorderWidth, paperSheet.BorderColor);            
                    break ;
                case ImageToPaperAdjust.FillImageInPaper:
                    RenderFillImageInPaperGdiPlus(g, sizePixels, image, paperSheet.Dpi, paperSheet.BorderWidth, paperSheet.BorderColor);
                    break;
                case ImageToPaperAdjust.AdjustPaperToImageSizeKeepHeight:
                case ImageToPaperAdjust.AdjustPaperToImageSizeKeepWidth:
                    // This first call draws onto the paper-sized canvas. Its bool result says
                    // whether the paper size changed, and finalSize holds the new pixel size.
                    adjustImageSize = RenderAdjustPaperToImageGdiPlus(g, sizePixels, image, paperSheet.Dpi, paperSheet.BorderWidth, paperSheet.BorderColor, adjust, out finalSize);
                    break;
            }

            if (adjustImageSize)
            {
                // The paper changed size: the image is drawn again on a canvas of the new size.
                g.Dispose();
                bitmapPaper.Dispose();
                bitmapPaper = new Bitmap(finalSize.Width, finalSize.Height, canvasFormat);
                g = Graphics.FromImage(bitmapPaper);
                g.Clear(backColor);
                RenderAdjustPaperToImageGdiPlus(g, sizePixels, image, paperSheet.Dpi, paperSheet.BorderWidth, paperSheet.BorderColor, adjust, out finalSize);
                changedPaperSheet = new Sheet(paperSheet);
                // Pixels back to millimetres: 2480 px at 300 DPI gives 2480 * 25.4 / 300 = 209.97,
                // rounded to 210.
                changedPaperSheet.PaperWidth = (int)Math.Round(finalSize.Width * 25.4 / paperSheet.Dpi);
                changedPaperSheet.PaperHeight = (int)Math.Round(finalSize.Height * 25.4 / paperSheet.Dpi);
            }
            else
            {
                changedPaperSheet = new Sheet(paperSheet);
            }
            // The Graphics is released, but the canvas bitmap goes to the caller, who owns it and
            // must dispose it.
            g.Dispose();
            return bitmapPaper;
        }

        /// <summary>
        /// Loads the given file as a bitmap and renders it, returning the new image
        /// </summary>
        /// <param name="fileName">The original image file</param>
        /// <param name="backColor">Components of the paper that are empty (not filled by the image)</param>
        /// <param name="paperSheet">Params of the output image</param>
        /// <param name="adjust">The image to paper adjust to apply, one of the static members of <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust"/></param>
        /// <param name="changedPaperSheet">Different if <paramref name="adjust"/> is <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepWidth"/> or <see cref="fenvavik.utils.Image.QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepHeight"/> </param>
        public Bitmap BitmapRenderGdiPlus(string fileName, Color backColor, Sheet paperSheet, ImageToPaperAdjust adjust, out Sheet changedPaperSheet)
        {            
            // Checked before File.Exists, which only reports false for null and would give the
            // less specific "doesn't exist" error.
            if (fileName == null)
            {
                throw new NullReferenceException("Filename is null");
            }

            if (!File.Exists(fileName))
            {
                throw new ArgumentException(string.Format("File {0} doesn't exist", fileName));
            }
            Bitmap bitmap = null;
            if (improc == null)
            {
                bitmap = new Bitmap(fileName);                
            }
            else
            {
                bitmap = improc.LoadImageAsBitmap(fileName);
            }
            Bitmap result = null;
            try
            {
                result = BitmapRenderGdiPlus(bitmap, backColor, paperSheet, adjust, out changedPaperSheet);
            }
            finally
            {
                // When the input was returned unchanged, the loaded bitmap is the result and must
                // stay alive for the caller; else (a render that throws included) it is released.
                if (!ReferenceEquals(result, bitmap))
                {
                    bitmap.Dispose();
                }
            }
            return result;
        }

        public void BitmapRenderGdiPlus(string fileName, string outFileName, int jpegQuality, Color backColor, Sheet paperSheet, ImageToPaperAdjust adjust, out Sheet changedPaperSheet)
        {
            // The render may return the loaded bitmap itself or a new canvas; either way this
            // method owns the result and disposes it after saving.
            Bitmap result = BitmapRenderGdiPlus(fileName, backColor, paperSheet, adjust, out changedPaperSheet);
            ImageProcessing.SaveBitmapAsJpeg(result, outFileName, jpegQuality);
            result.Dispose();
        }

        #region private methods

        /// <summary>
        /// Fit mode: scales the image so it lies entirely within the border, centered, leaving
        /// backColor bars on the axis it doesn't reach. Example with a 3000x2000 canvas, a
        /// 4000x2000 image and no border: the ratios are 0.6667 and 0.5, so the long side gets 3000
        /// and the short side round(0.5 * 3000) = 1500. The image is drawn at (0, 250, 3000, 1500).
        /// </summary>
        private void RenderAdjustImageToPaperGdiPlus(Graphics g, Size canvasSize, Bitmap image, int dpi, int borderWidth, Color borderColor)
        {
            int canvasLongSide = Math.Max(canvasSize.Width, canvasSize.Height);
            int canvasShortSide = Math.Min(canvasSize.Width, canvasSize.Height);
            int imageLongSide = Math.Max(image.Width, image.Height);
            int imageShortSide = Math.Min(image.Width, image.Height);
            // Ratios divide the short side by the long side, so they lie in (0, 1] and ignore
            // orientation; that is why they can be computed before RotateImage turns the bitmap.
            double canvasRatio = (double)canvasShortSide / canvasLongSide;
            double imageRatio = (double)imageShortSide / imageLongSide;
            double ratioOffset = Math.Abs(canvasRatio - imageRatio);

            // Border width is in millimetres, and dividing by 25.4 mm per inch and multiplying by
            // DPI gives pixels, truncated. For example, 5 mm at 300 DPI is 59.05, so 59 px.
            int borderPixelWidth = (int)(borderWidth / 25.4d * dpi);
            // Must run before drawing, because the draw calls below assume the image's long side
            // lies along the canvas's long side.
            RotateImage(canvasSize, image);

                if (ratioOffset <= ratioEqualOffset)
                {
                    DrawImageSameRatio(g, image, borderPixelWidth, canvasSize);
                }
                else
                {
                    // A smaller ratio means the image is more elongated than the canvas, so its
                    // long side is the limiting one and the leftover space goes on the short axis.
                    if (imageRatio < canvasRatio)
                    {
                        imageLongSide = canvasLongSide - 2 * borderPixelWidth;
                        imageShortSide = (int)Math.Round(imageRatio * imageLongSide);
                        int yoffset = (canvasShortSide - 2 * borderPixelWidth - imageShortSide) / 2;
                        // On a landscape canvas the long side is horizontal, so the offset moves
                        // the image down; on a portrait canvas it moves it right.
                        if (canvasSize.Width > canvasSize.Height)
                            g.DrawImage(image, borderPixelWidth, borderPixelWidth + yoffset, canvasSize.Width - 2 * borderPixelWidth, imageShortSide);
                        else
                            g.DrawImage(image, borderPixelWidth + yoffset, borderPixelWidth, imageShortSide, canvasSize.Height - 2 * borderPixelWidth);
                    }
                    else
                    {
                        // The image is squarer than the canvas: its short side fills the inner
                        // short side and the leftover space is split along the long axis.
                        imageShortSide = canvasShortSide - 2 * borderPixelWidth;
                        imageLongSide = (int)Math.Round(imageShortSide / imageRatio);
                        int xoffset = (canvasLongSide - 2 * borderPixelWidth - imageLongSide) / 2;
                        if (canvasSize.Width > canvasSize.Height)
                            g.DrawImage(image, borderPixelWidth + xoffset, borderPixelWidth, imageLongSide, canvasSize.Height - 2 * borderPixelWidth);
                        else
                            g.DrawImage(image, borderPixelWidth, borderPixelWidth + xoffset, canvasSize.Width - 2 * borderPixelWidth, imageLongSide);
                    }
                }

            // Drawn after the image so the border paints over any image pixels at the edges.
            DrawBorder(g, canvasSize, borderPixelWidth, borderColor);
        }

        /// <summary>
        /// Fill mode mirrors the fit mode: it scales until the inner area is fully covered and lets
        /// the excess fall outside. With a 3000x2000 canvas, a 4000x2000 image and no border, the
        /// short side gets 2000 and the long side round(2000 / 0.5) = 4000. The xoffset is (3000 -
        /// 4000) / 2 = -500, so 500 px are cut off at each end.
        /// </summary>
        private void RenderFillImageInPaperGdiPlus(Graphics g, Size canvasSize, Bitmap image, int dpi, int borderWidth, Color borderColor)
        {
            int canvasLongSide = Math.Max(canvasSize.Width, canvasSize.Height);
            int canvasShortSide = Math.Min(canvasSize.Width, canvasSize.Height);
            int imageLongSide = Math.Max(image.Width, image.Height);
            int imageShortSide = Math.Min(image.Width, image.Height);
            double canvasRatio = (double)canvasShortSide / canvasLongSide;
            double imageRatio = (double)imageShortSide / imageLongSide;
            double ratioOffset = Math.Abs(canvasRatio - imageRatio);

            int borderPixelWidth = (int)(borderWidth / 25.4 * dpi);
            RotateImage(canvasSize, image);
     
            if (ratioOffset <= ratioEqualOffset)
            {
                DrawImageSameRatio(g, image, borderPixelWidth, canvasSize);
            }
            else
            {
                // For an elongated image, fitting the short side makes the long side overflow, and
                // the negative offset centers the crop.
                if (imageRatio < canvasRatio)
                {
                    imageShortSide = canvasShortSide - 2 * borderPixelWidth;
                    imageLongSide = (int)Math.Round(imageShortSide / imageRatio);
                    int xoffset = (canvasLongSide - 2 * borderPixelWidth - imageLongSide) / 2;

                    if (canvasSize.Width > canvasSize.Height)
                        g.DrawImage(image, borderPixelWidth + xoffset, borderPixelWidth, imageLongSide, canvasSize.Height - 2 * borderPixelWidth);
                    else
                        g.DrawImage(image, borderPixelWidth, borderPixelWidth + xoffset, canvasSize.Width - 2 * borderPixelWidth, imageLongSide);
                }
                else
                {
                    imageLongSide = canvasLongSide - 2 * borderPixelWidth;
                    imageShortSide = (int)Math.Round(imageRatio * imageLongSide);
                    int yoffset = (canvasShortSide - 2 * borderPixelWidth - imageShortSide) / 2;
                    if (canvasSize.Width > canvasSize.Height)
                        g.DrawImage(image, borderPixelWidth, borderPixelWidth + yoffset, canvasSize.Width - 2 * borderPixelWidth, imageShortSide);
                    else
                        g.DrawImage(image, borderPixelWidth + yoffset, borderPixelWidth, imageShortSide, canvasSize.Height - 2 * borderPixelWidth);
                }
            }

            g.ResetTransform();
            // Drawing the border last also hides the overflow that a negative offset pushes into
            // the border strip.
            DrawBorder(g, canvasSize, borderPixelWidth, borderColor);
        }

        /// <summary>
        /// Used when the ratios are within ratioEqualOffset: the image is stretched to exactly the
        /// inner area, so a small aspect difference becomes a slight distortion instead of a bar or
        /// a crop.
        /// </summary>
        private void DrawImageSameRatio(Graphics g, Bitmap image, int borderPixelWidth, Size canvasSize)
        {
            g.DrawImage(image, borderPixelWidth, borderPixelWidth, canvasSize.Width - 2 * borderPixelWidth, canvasSize.Height - 2 * borderPixelWidth);
        }

        /// <summary>
        /// Paints four strips of borderPixelWidth along the top, left, bottom and right edges, so
        /// each corner square is covered by two strips. A zero or negative width draws nothing.
        /// </summary>
        private void DrawBorder(Graphics g, Size canvasSize, int borderPixelWidth, Color borderColor)
        {
            using (SolidBrush borderColorBrush = new SolidBrush(borderColor))
            if (borderPixelWidth > 0)
            {
                g.FillRectangle(borderColorBrush, 0, 0, canvasSize.Width, borderPixelWidth);
                g.FillRectangle(borderColorBrush, 0, 0, borderPixelWidth, canvasSize.Height);
                g.FillRectangle(borderColorBrush, 0, canvasSize.Height - borderPixelWidth, canvasSize.Width, borderPixelWidth);
                g.FillRectangle(borderColorBrush, canvasSize.Width - borderPixelWidth, 0, borderPixelWidth, canvasSize.Height);
            }
        }

        /// <summary>
        /// Rotates the caller's bitmap in place so its orientation matches the canvas: a portrait
        /// image on a landscape canvas turns 270 degrees, and a landscape image on a portrait or
        /// square canvas turns 90. Square images and images whose orientation already matches are
        /// left unchanged. The rotation persists in the Bitmap that was passed in.
        /// </summary>
        private void RotateImage(Size canvasSize, Bitmap image)
        {
            if (canvasSize.Width > canvasSize.Height)
            {
                if (image.Width < image.Height)
                {
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
            }
            else
            {
                if (image.Height < image.Width)
                {
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Paper description: paper width, height and border width are in millimetres, as the
    /// renderer's 25.4 conversions treat them, together with DPI and border color.
    /// </summary>
    public class Sheet
    {
        public double PaperWidth;
        public double PaperHeight;
        public int Dpi;
        public int BorderWidth;
        public Color BorderColor;

        public Sheet()
        {

        }

        public Sheet(double pw, double ph, int dpi, int bw, Color bc)
        {
            PaperWidth = pw;
            PaperHeight = ph;
            Dpi = dpi;
            BorderWidth = bw;
            BorderColor = bc;
        }

        /// <summary>
        /// Used for changedPaperSheet so the caller's Sheet is left unmodified; all five fields are
        /// value types, so the copy shares nothing with the original.
        /// </summary>
        public Sheet(Sheet other)
        {
            PaperWidth = other.PaperWidth;
            PaperHeight = other.PaperHeight;
            Dpi = other.Dpi;
            BorderWidth = other.BorderWidth;
            BorderColor = other.BorderColor;
        }
    }
}
