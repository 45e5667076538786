/*
 * Stamps a logo image onto a photo with partial transparency, either saving the result to a file
 * or returning it as a new bitmap. The file variant copies the photo onto a 32-bit
 * premultiplied-ARGB bitmap and copies that bitmap again. It then draws the logo onto the second
 * copy through ImageAttributes, whose color matrix scales alpha by OpacityImage/100. The logo is
 * sized to a percentage of the photo's width and placed at a percentage offset. The bitmap variant
 * follows the same steps with a logo read from an embedded resource by BitmapWaterMarck, and both
 * report any exception as false or null instead of throwing.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.IO;

namespace QuadaLor.WaterMark
{
    /// <summary>
    /// Holds only static members, so no state is shared between calls; each call loads and releases
    /// its own images.
    /// </summary>
    public class ImageWaterMark
    {
        /// <summary>
        /// Returns true once the watermarked image has been saved at newpath, replacing any file
        /// already there; originalImage and config.PathImage must both load as images, or the
        /// method returns false.
        /// </summary>
        public static bool RenderImageWaterMark(string originalImage, ConfigImageWaterMark config, string newpath)
        {
            // Declared outside the try so the catch can dispose whichever image it holds when a
            // step fails.
            Image bmPhoto = null;
            try
            {
                string _watermarkText = "Fenvavik";
                int phWidth = 0, phHeight = 0;

                Image bmWatermark = null;
                int bmWidth = 0, bmHeight = 0;
               
                //-----------------------------------------------

                bmPhoto = Image.FromFile(originalImage);
                phWidth = bmPhoto.Width;
                phHeight = bmPhoto.Height;

                // Graphics.FromImage cannot draw on indexed pixel formats, which a loaded photo
                // may have, so the photo is drawn onto this new bitmap instead of being edited in
                // place.
                Bitmap bitmap = new Bitmap(phWidth, phHeight, PixelFormat.Format32bppPArgb);
                // Mono reads 0 dpi from a JPEG without a density, and SetResolution(0, 0) throws:
                // the source's resolution is kept only when it has one.
                bool hasResolution = bmPhoto.HorizontalResolution > 0 && bmPhoto.VerticalResolution > 0;
                if (hasResolution)
                    bitmap.SetResolution(bmPhoto.HorizontalResolution, bmPhoto.VerticalResolution);

                Graphics grPhoto = Graphics.FromImage(bitmap);
                //-----------------------------------------------

                bmWatermark = new Bitmap(config.PathImage);
                // These sizes are replaced at the resize step; from the logo as loaded, only its
                // aspect ratio is used later.
                bmWidth = bmWatermark.Width;
                bmHeight = bmWatermark.Height;

 

                //------------------------------------------------
                grPhoto.SmoothingMode = SmoothingMode.AntiAlias;
                // Copies the photo 1:1 at pixel scale; the resolution, when it has one, was set to
                // match above so that DrawImage does not rescale it by DPI.
                grPhoto.DrawImage(bmPhoto, new Rectangle(0, 0, phWidth, phHeight), 0, 0, phWidth, phHeight, GraphicsUnit.Pixel);
                //-------------------------------------------------------------
                //(3) Add watermark
                //------------------------------------------------
                int[] sizes = new int[] { 50, 40, 32, 30, 24, 18, 16, 14, 12, 10, 8, 6, 4 };
                
                Font crFont = null;
                SizeF crSize = new SizeF();
                
                // Tries font sizes from largest to smallest and stops at the first whose measured
                // text width is below the photo width. For example, a 300-pixel-wide photo keeps
                // the first size whose text measures under 300. If no size fits, the loop ends
                // with size 4.
                for (int i = 0; i < sizes.Length; i++)
                {
                    crFont = new Font("arial", sizes[i], FontStyle.Bold);
                    crSize = grPhoto.MeasureString(_watermarkText, crFont);
                    
                    if ((ushort)crSize.Width < (ushort)phWidth)
                        break;
                }

                //-------------------------------------------------------------
                //(4) Set the attributes 
                //------------------------------------------------
                Bitmap bitmapf = new Bitmap(bitmap);
                // Gives the second copy, which receives the logo, the same resolution as the first
                // when the source has one.
                if (hasResolution)
                    bitmapf.SetResolution(bmPhoto.HorizontalResolution, bmPhoto.VerticalResolution);
                Graphics _grWater = Graphics.FromImage(bitmapf);

                ImageAttributes imageAttributes = new ImageAttributes();
                ColorMap _wmColorMap = new ColorMap();
                // Pixels of exactly this color are remapped to fully transparent. With
                // OpacityImage 90 the color is ARGB(165,165,165,0). Because each component is 255
                // - OpacityImage, a value below 0 or above 255 makes Color.FromArgb throw, and the
                // method returns false.
                _wmColorMap.OldColor = Color.FromArgb(255 - config.OpacityImage, 255 - config.OpacityImage, 255 - config.OpacityImage, 0);
                _wmColorMap.NewColor = Color.FromArgb(0, 0, 0, 0);
                ColorMap[] remapTable = { _wmColorMap };

                imageAttributes.SetRemapTable(remapTable, ColorAdjustType.Bitmap);
                
                float _alpha = 0.0f;
                
                if (config.OpacityImage > 0)
                {
                    // Opacity is a percentage: alpha scale is Opacity/100, so the default of 90
                    // gives 0.9. When Opacity is zero or below, alpha stays 0.
                    _alpha = config.OpacityImage / (float)100;
                }
                
                // Identity matrix except the alpha row, so red, green and blue pass unchanged
                // while each pixel's alpha is multiplied by _alpha. A fully opaque logo pixel at
                // 0.9 ends at about 230 of 255; with alpha 0 the logo is drawn invisibly.
                float[][] _colorMatrixElements = {
                                                         new float[] {1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 0.0f, 0.0f, _alpha, 0.0f},
                                                         new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
                                                     };

                ColorMatrix _wmColorMatrix = new ColorMatrix(_colorMatrixElements);
                imageAttributes.SetColorMatrix(_wmColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                //-------------------------------------------------------------
                //(6) Resolve the size if is biger that original
                //------------------------------------------------
                bmWidth = (int)(((decimal)phWidth / 100) * config.PercentImageWidth);
                bmHeight = (int)(((decimal)phHeight / 100) * config.PercentImageHeigth);

                // Height is recomputed from that width and the logo's aspect ratio, replacing the
                // PercentImageHeigth value. A 400x100 logo has ratio 4, so a width of 200 gives
                // 50. A width or height of 0 makes the Bitmap constructor throw, which returns
                // false.
                float ratio = ((float)bmWatermark.Width / bmWatermark.Height);
                bmHeight = (int)(bmWidth / ratio);

                bmWatermark = new Bitmap(config.PathImage);
                // Resamples the logo to exactly bmWidth by bmHeight so the draw below can use a
                // 1:1 source rectangle.
                bmWatermark = new Bitmap(bmWatermark, new Size(bmWidth, bmHeight));
                
                // The top-left offset is a percentage of the photo's size: PercentImageLeft 10 on
                // an 800-pixel photo starts the logo 80 pixels in. Any part past the bitmap's edge
                // is clipped when drawn.
                int n_left = (int)(((decimal)phWidth / 100) * config.PercentImageLeft);
                int n_top = (int)(((decimal)phHeight / 100) * config.PercentImageTop);
                //-------------------------------------------------------------
                //(7)Render if 
                //------------------------------------------------
                _grWater.DrawImage(bmWatermark,
                    new Rectangle(n_left, n_top, bmWidth, bmHeight),
                     0, 0, bmWidth, bmHeight, GraphicsUnit.Pixel, imageAttributes);
              

                // The result saved is the copy holding both the photo and the watermark, not the
                // file loaded from disk, which is released here.
                bmPhoto.Dispose();
                bmPhoto = bitmapf;

                grPhoto.Dispose();
                _grWater.Dispose();

                // Removed first so that Save writes a new file in place of the old one.
                if (File.Exists(newpath))
                    File.Delete(newpath);

                // The format is the one of the encoder whose extensions hold newpath's; any other
                // extension is written as PNG.
                ImageFormat format = ImageFormat.Png;
                // FilenameExtension is a semicolon-separated list such as "*.JPG;*.JPEG", and the
                // appended ';' lets the last entry match too, so ".jpg" searches for "*.JPG;".
                // Matching ignores case, and when several encoders match, the last one found wins.
                foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                    if ((codec.FilenameExtension + ";").ToUpper().IndexOf("*" + Path.GetExtension(newpath).ToUpper() + ";") >= 0)
                        format = new ImageFormat(codec.FormatID);
                bmPhoto.Save(newpath, format);
                bmPhoto.Dispose();
                bmWatermark.Dispose();

                return true;
            }
            catch
            {
                // Missing files and out-of-range config values all end here as false, after
                // disposing whichever image bmPhoto holds at that point.
                if (bmPhoto != null)
                    bmPhoto.Dispose();
                return false;
            }
             
        }

        /// <summary>
        /// Returns the logo embedded in this assembly. If no resource has that name, the stream is
        /// null and the Bitmap constructor throws. GDI+ needs a stream-backed bitmap's stream to
        /// stay open while the bitmap is used, so callers copy the result before disposing it.
        /// </summary>
        public static Bitmap BitmapWaterMarck()
        {
            // Get the current assembly.
            Assembly ResAssembly = Assembly.GetExecutingAssembly();
            Stream bitmapOut=  ResAssembly.GetManifestResourceStream("QuadaLor.WaterMark.Img.Watermark_Fenvavik.png");
            return new System.Drawing.Bitmap(bitmapOut);
            
            
        }
        /// <summary>
        /// Returns a new bitmap with the embedded logo drawn on a copy of bmPhoto, or null on any
        /// exception. bmPhoto itself is not drawn on and stays with the caller, who also owns the
        /// result. Sizing and placement follow the file variant but use float arithmetic.
        /// </summary>
        public static Bitmap RenderImageWaterMark(Bitmap bmPhoto, ConfigImageWaterMark config)
        {
            try
            {
                Image bmWatermark = null;
                Graphics grPhoto = Graphics.FromImage(bmPhoto);

                int bmWidth = 0, bmHeight = 0;
                //-----------------------------------------------

                using (Bitmap logo = BitmapWaterMarck())
                    bmWatermark = new Bitmap(logo);
                bmWidth = bmWatermark.Width;
                bmHeight = bmWatermark.Height;

                //------------------------------------------------
                Bitmap bitmapf = new Bitmap(bmPhoto);
                Graphics _grWater = Graphics.FromImage(bitmapf);

                ImageAttributes imageAttributes = new ImageAttributes();
                ColorMap _wmColorMap = new ColorMap();
                _wmColorMap.OldColor = Color.FromArgb(255 - config.OpacityImage, 255 - config.OpacityImage, 255 - config.OpacityImage, 0);
                _wmColorMap.NewColor = Color.FromArgb(0, 0, 0, 0);
                ColorMap[] remapTable = { _wmColorMap };

                imageAttributes.SetRemapTable(remapTable, ColorAdjustType.Bitmap);

                float _alpha = 0.0f;

                if (config.OpacityImage > 0)
                {
                    _alpha = config.OpacityImage / (float)100;
                }

                float[][] _colorMatrixElements = {
                                                         new float[] {1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
                                                         new float[] {0.0f, 0.0f, 0.0f, _alpha, 0.0f},
                                                         new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
                                                     };

                ColorMatrix _wmColorMatrix = new ColorMatrix(_colorMatrixElements);
                imageAttributes.SetColorMatrix(_wmColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                //-------------------------------------------------------------
                //(6) Resolve the size if is biger that original
                //------------------------------------------------
                int phWidth = bmPhoto.Width;
                int phHeight = bmPhoto.Height;
                // Same percentage rule as the file variant, in float: a 1000-pixel-wide photo at
                // 15 gives 150.
                bmWidth = (int)(((float)phWidth / 100f) * config.PercentImageWidth);
                bmHeight = (int)(((float)phHeight / 100f) * config.PercentImageHeigth);

                float ratio = ((float)bmWatermark.Width / bmWatermark.Height);
                bmHeight = (int)(bmWidth / ratio);


                // The unscaled copy served only to give the aspect ratio; the logo is read again
                // and resampled directly to the target size.
                bmWatermark.Dispose();
                using (Bitmap logo = BitmapWaterMarck())
                    bmWatermark = new Bitmap(logo, new Size(bmWidth, bmHeight));

                int n_left = (int)(((float)phWidth / 100) * config.PercentImageLeft);
                int n_top = (int)(((float)phHeight / 100) * config.PercentImageTop);
                //-------------------------------------------------------------
                //(7)Render if 
                //------------------------------------------------
                _grWater.DrawImage(bmWatermark,
                    new Rectangle(n_left, n_top, bmWidth, bmHeight),
                     0, 0, bmWidth, bmHeight, GraphicsUnit.Pixel, imageAttributes);


                grPhoto.Dispose();
                _grWater.Dispose();
                
                bmWatermark.Dispose();
                // The Graphics on bitmapf is released before returning, so the caller can save or
                // draw on the bitmap.
                return bitmapf;
            }
            catch
            {
                return null;
            }

        }
    }
}
