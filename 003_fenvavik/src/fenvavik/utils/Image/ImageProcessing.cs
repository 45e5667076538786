using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using Leadtools;
using Leadtools.ImageProcessing.Color;

namespace fenvavik.utils.Image
{
    /// <summary>
    /// Image loading, saving and corrections on System.Drawing. The corrections change an
    /// IRasterImage in place; values of the manual corrections run from -1000 to 1000.
    /// </summary>
    public class ImageProcessing
    {
        string sCodePath;

        /// <summary>
        /// The path names where the codecs live; System.Drawing needs none, so any value is taken.
        /// </summary>
        public ImageProcessing(string codePath)
        {
            sCodePath = codePath;
        }

        #region load and save

        /// <summary>
        /// Loads an image file as an editable 32-bit image.
        /// </summary>
        public IRasterImage LoadImage(string path)
        {
            using (Bitmap b = LoadImageAsBitmap(path))
                return new RasterImage(b);
        }

        /// <summary>
        /// Loads an image file as a 32bppArgb bitmap; the file is not kept open.
        /// </summary>
        public Bitmap LoadImageAsBitmap(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            using (System.Drawing.Image src = System.Drawing.Image.FromStream(fs))
            {
                Bitmap b = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(b))
                    g.DrawImage(src, 0, 0, src.Width, src.Height);
                return b;
            }
        }

        /// <summary>
        /// Millimetres to pixels at the given dpi, rounded.
        /// </summary>
        public static Size CalculatePixelsStatic(int dpi, double widthMm, double heightMm)
        {
            return new Size((int)Math.Round(widthMm / 25.4 * dpi), (int)Math.Round(heightMm / 25.4 * dpi));
        }

        /// <summary>
        /// Writes a JPEG with the given quality (0-100).
        /// </summary>
        public static void SaveBitmapAsJpeg(Bitmap bmp, string path, int quality)
        {
            ImageCodecInfo jpeg = null;
            foreach (ImageCodecInfo c in ImageCodecInfo.GetImageEncoders())
                if (c.FormatID == ImageFormat.Jpeg.Guid)
                    jpeg = c;
            EncoderParameters ep = new EncoderParameters(1);
            ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            // Through a stream: GDI+ opens a path itself, and under Mono a backslash path fails there.
            using (FileStream fs = File.Create(path))
                bmp.Save(fs, jpeg, ep);
        }

        /// <summary>
        /// Writes a PNG (the path may have backslashes).
        /// </summary>
        public static void SaveBitmapAsPng(Bitmap bmp, string path)
        {
            bmp.Save(path.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Png);
        }

        /// <summary>
        /// Date the picture was taken (EXIF), else the file's last write time.
        /// </summary>
        public DateTime ObtainDate(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs, false, false))
            {
                foreach (int id in new int[] { 0x9003, 0x0132 })
                {
                    if (Array.IndexOf(img.PropertyIdList, id) < 0)
                        continue;
                    string s = System.Text.Encoding.ASCII.GetString(img.GetPropertyItem(id).Value).TrimEnd('\0');
                    DateTime d;
                    if (DateTime.TryParseExact(s, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                        return d;
                }
            }
            return File.GetLastWriteTime(file);
        }

        /// <summary>
        /// Size and a short description of an image file; false when it can't be read.
        /// </summary>
        public bool GetImageInfo(string file, ref int width, ref int height, ref string info)
        {
            try
            {
                using (FileStream fs = File.OpenRead(file))
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs, false, false))
                {
                    width = img.Width;
                    height = img.Height;
                    info = String.Format("{0}x{1} {2} {3}dpi", width, height, img.PixelFormat, (int)img.HorizontalResolution);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a copy of src whose longer side is at most maxSidePx, as JPEG.
        /// </summary>
        public void GenerateThumbnail(string src, string dst, int maxSidePx)
        {
            using (Bitmap b = LoadImageAsBitmap(src))
            {
                double f = Math.Min(1.0, (double)maxSidePx / Math.Max(b.Width, b.Height));
                using (Bitmap t = Resize(b, (int)Math.Round(b.Width * f), (int)Math.Round(b.Height * f)))
                    SaveBitmapAsJpeg(t, dst, 90);
            }
        }

        /// <summary>
        /// Rescales a photo for a print of printWidth x printHeight millimetres at minDpi: it is
        /// reduced (never enlarged) so that it still covers ("FILL") or fits in the print, and
        /// written as JPEG with quality optimization (2..255) scaled to 0..100.
        /// </summary>
        public void IDeskRescalePrint(string src, string dst, int minDpi, int optimization, double printWidth, double printHeight, string mode)
        {
            Bitmap b = LoadImageAsBitmap(src);
            Size print = CalculatePixelsStatic(minDpi, Math.Max(printWidth, printHeight), Math.Min(printWidth, printHeight));
            double fw = (double)print.Width / Math.Max(b.Width, b.Height);
            double fh = (double)print.Height / Math.Min(b.Width, b.Height);
            double f = mode == "FILL" ? Math.Max(fw, fh) : Math.Min(fw, fh);
            if (f < 1 && f > 0)
            {
                Bitmap r = Resize(b, (int)Math.Round(b.Width * f), (int)Math.Round(b.Height * f));
                b.Dispose();
                b = r;
            }
            SaveBitmapAsJpeg(b, dst, Math.Min(100, optimization * 100 / 255));
            b.Dispose();
        }

        private static Bitmap Resize(Bitmap bitmap, int width, int height)
        {
            Bitmap resized = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(resized))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, 0, 0, resized.Width, resized.Height);
            }
            return resized;
        }

        #endregion

        #region colour corrections

        private static byte Clamp(double value)
        {
            return (byte)(value < 0 ? 0 : (value > 255 ? 255 : value + 0.5));
        }

        /// <summary>
        /// Maps every B, G and R value through its own table.
        /// </summary>
        private static void ApplyTables(IRasterImage img, byte[] redTable, byte[] greenTable, byte[] blueTable)
        {
            byte[] px = img.GetBits();
            for (int i = 0; i < px.Length; i += 4)
            {
                px[i] = blueTable[px[i]];
                px[i + 1] = greenTable[px[i + 1]];
                px[i + 2] = redTable[px[i + 2]];
            }
            img.SetBits(px, img.Width, img.Height);
        }

        private static void ApplyTable(IRasterImage img, byte[] table)
        {
            ApplyTables(img, table, table, table);
        }

        /// <summary>
        /// Adds value * 255 / 1000 to each channel.
        /// </summary>
        public void ChangeBrightness(int value, IRasterImage img)
        {
            byte[] t = new byte[256];
            for (int i = 0; i < 256; i++)
                t[i] = Clamp(i + value * 255 / 1000.0);
            ApplyTable(img, t);
        }

        /// <summary>
        /// Spreads (positive) or pulls together (negative) the values around mid-grey.
        /// </summary>
        public void ChangeContrast(int value, IRasterImage img)
        {
            double f = value < 0 ? (1000 + value) / 1000.0 : 1000.0 / (1001 - value);
            byte[] t = new byte[256];
            for (int i = 0; i < 256; i++)
                t[i] = Clamp(128 + (i - 128) * f);
            ApplyTable(img, t);
        }

        /// <summary>
        /// Adds r, g and b to the red, green and blue values.
        /// </summary>
        public void ChangeRGB(double r, double g, double b, IRasterImage img)
        {
            byte[] tr = new byte[256], tg = new byte[256], tb = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                tr[i] = Clamp(i + r);
                tg[i] = Clamp(i + g);
                tb[i] = Clamp(i + b);
            }
            ApplyTables(img, tr, tg, tb);
        }

        /// <summary>
        /// Stretches the values between the darkest and brightest to 0..255, per channel (Level)
        /// or for all channels together (Contrast).
        /// </summary>
        public void AutoColorLevel(IRasterImage img, AutoColorLevelCommandType type, AutoColorLevelCommandFlags flags)
        {
            byte[] px = img.GetBits();
            int[] lo = new int[] { 255, 255, 255 }, hi = new int[3];
            for (int i = 0; i < px.Length; i += 4)
                for (int c = 0; c < 3; c++)
                {
                    lo[c] = Math.Min(lo[c], px[i + c]);
                    hi[c] = Math.Max(hi[c], px[i + c]);
                }
            byte[][] t = new byte[3][];
            for (int c = 0; c < 3; c++)
            {
                int l = type == AutoColorLevelCommandType.Level ? lo[c] : Math.Min(lo[0], Math.Min(lo[1], lo[2]));
                int h = type == AutoColorLevelCommandType.Level ? hi[c] : Math.Max(hi[0], Math.Max(hi[1], hi[2]));
                t[c] = new byte[256];
                for (int i = 0; i < 256; i++)
                    t[c][i] = h > l ? Clamp((i - l) * 255.0 / (h - l)) : (byte)i;
            }
            ApplyTables(img, t[2], t[1], t[0]);
        }

        /// <summary>
        /// Blends each value towards the one of an equalised luminance histogram, by value
        /// percent (0..100).
        /// </summary>
        public void ChangeContrastHistogram(int value, IRasterImage img)
        {
            byte[] px = img.GetBits();
            int[] hist = new int[256];
            for (int i = 0; i < px.Length; i += 4)
                hist[Luma(px, i)]++;
            byte[] t = new byte[256];
            long sum = 0;
            double a = Math.Max(0, Math.Min(100, value)) / 100.0;
            for (int i = 0; i < 256; i++)
            {
                sum += hist[i];
                t[i] = Clamp(i + (sum * 255.0 / (px.Length / 4) - i) * a);
            }
            ApplyTable(img, t);
        }

        private static byte Luma(byte[] px, int index)
        {
            return Clamp(0.114 * px[index] + 0.587 * px[index + 1] + 0.299 * px[index + 2]);
        }

        /// <summary>
        /// Moves each colour away from (positive) or towards (negative) its grey.
        /// </summary>
        public void SaturateImage(int value, IRasterImage img)
        {
            byte[] px = img.GetBits();
            double f = 1 + value / 1000.0;
            for (int i = 0; i < px.Length; i += 4)
            {
                int l = Luma(px, i);
                for (int c = 0; c < 3; c++)
                    px[i + c] = Clamp(l + (px[i + c] - l) * f);
            }
            img.SetBits(px, img.Width, img.Height);
        }

        /// <summary>
        /// Replaces each colour by its grey.
        /// </summary>
        public void GrayScaleImage(IRasterImage img)
        {
            SaturateImage(-1000, img);
        }

        /// <summary>
        /// Sepia tone.
        /// </summary>
        public void SepiaImage(IRasterImage img)
        {
            byte[] px = img.GetBits();
            for (int i = 0; i < px.Length; i += 4)
            {
                int b = px[i], g = px[i + 1], r = px[i + 2];
                px[i] = Clamp(0.272 * r + 0.534 * g + 0.131 * b);
                px[i + 1] = Clamp(0.349 * r + 0.686 * g + 0.168 * b);
                px[i + 2] = Clamp(0.393 * r + 0.769 * g + 0.189 * b);
            }
            img.SetBits(px, img.Width, img.Height);
        }

        /// <summary>
        /// Colour balance: reds, greens and blues hold shifts (-100..100) for highlights,
        /// midtones and shadows, weighted by each pixel's luminance. With preserveLuminance the
        /// pixel keeps its luminance.
        /// </summary>
        public void ColorIntensityBalance(int[] reds, int[] greens, int[] blues, bool preserveLuminance, IRasterImage img)
        {
            byte[] px = img.GetBits();
            int[][] shifts = new int[][] { blues, greens, reds };
            for (int i = 0; i < px.Length; i += 4)
            {
                int l = Luma(px, i);
                double wh = Math.Max(0, l / 127.5 - 1), ws = Math.Max(0, 1 - l / 127.5), wm = 1 - wh - ws;
                for (int c = 0; c < 3; c++)
                    px[i + c] = Clamp(px[i + c] + 1.28 * (shifts[c][0] * wh + shifts[c][1] * wm + shifts[c][2] * ws));
                if (preserveLuminance)
                {
                    int d = l - Luma(px, i);
                    for (int c = 0; c < 3; c++)
                        px[i + c] = Clamp(px[i + c] + d);
                }
            }
            img.SetBits(px, img.Width, img.Height);
        }

        /// <summary>
        /// Turns strongly red pixels (inside the image's region, if it has one) dark.
        /// </summary>
        public void RedEye(IRasterImage img)
        {
            byte[] px = img.GetBits();
            for (int i = 0; i < px.Length; i += 4)
                if (px[i + 2] > 80 && px[i + 2] > 1.5 * Math.Max(px[i], px[i + 1]))
                    px[i + 2] = (byte)((px[i] + px[i + 1]) / 2);
            img.SetBits(px, img.Width, img.Height);
        }

        #endregion

        #region filters

        /// <summary>
        /// Gaussian-like blur of the given radius (three box blurs).
        /// </summary>
        public void GaussImage(int radius, IRasterImage img)
        {
            byte[] px = img.GetBits();
            img.SetBits(Blur(px, img.Width, img.Height, radius), img.Width, img.Height);
        }

        /// <summary>
        /// Sharpens (positive) or softens (negative) with an unsharp mask.
        /// </summary>
        public void ChangeSharpness(int value, IRasterImage img)
        {
            byte[] px = img.GetBits();
            byte[] blurred = Blur(px, img.Width, img.Height, 1);
            double a = Math.Max(-1, value / 500.0);
            for (int i = 0; i < px.Length; i++)
                if (i % 4 != 3)
                    px[i] = Clamp(px[i] + (px[i] - blurred[i]) * a);
            img.SetBits(px, img.Width, img.Height);
        }

        private static byte[] Blur(byte[] px, int width, int height, int radius)
        {
            byte[] blurred = (byte[])px.Clone();
            for (int n = 0; n < 3 && radius > 0; n++)
            {
                blurred = BoxPass(blurred, width, height, radius, true);
                blurred = BoxPass(blurred, width, height, radius, false);
            }
            return blurred;
        }

        /// <summary>
        /// Mean of the 2r+1 neighbours along rows (horizontal) or columns.
        /// </summary>
        private static byte[] BoxPass(byte[] px, int width, int height, int radius, bool horizontal)
        {
            byte[] result = (byte[])px.Clone();
            int lines = horizontal ? height : width, len = horizontal ? width : height;
            for (int line = 0; line < lines; line++)
                for (int c = 0; c < 3; c++)
                {
                    int sum = 0;
                    for (int k = -radius; k <= radius; k++)
                        sum += px[Index(line, Math.Max(0, Math.Min(len - 1, k)), width, horizontal) + c];
                    for (int p = 0; p < len; p++)
                    {
                        result[Index(line, p, width, horizontal) + c] = (byte)(sum / (2 * radius + 1));
                        sum += px[Index(line, Math.Min(len - 1, p + radius + 1), width, horizontal) + c]
                            - px[Index(line, Math.Max(0, p - radius), width, horizontal) + c];
                    }
                }
            return result;
        }

        private static int Index(int line, int position, int width, bool horizontal)
        {
            return horizontal ? (line * width + position) * 4 : (position * width + line) * 4;
        }

        #endregion

        #region geometry

        /// <summary>
        /// Cuts the image to the given rectangle.
        /// </summary>
        public void CropImage(IRasterImage img, int x, int y, int width, int height)
        {
            byte[] px = img.GetBits();
            byte[] cropped = new byte[width * height * 4];
            for (int row = 0; row < height; row++)
                Buffer.BlockCopy(px, ((y + row) * img.Width + x) * 4, cropped, row * width * 4, width * 4);
            img.SetBits(cropped, width, height);
        }

        /// <summary>
        /// Rotates clockwise by angle hundredths of a degree. With resize the image grows to hold
        /// all of the rotated picture; uncovered corners take fill.
        /// </summary>
        public void Rotate(IRasterImage img, int angle, bool resize, Color fill)
        {
            double rad = angle / 100.0 * Math.PI / 180;
            int w = img.Width, h = img.Height;
            int nw = resize ? (int)Math.Round(Math.Abs(w * Math.Cos(rad)) + Math.Abs(h * Math.Sin(rad))) : w;
            int nh = resize ? (int)Math.Round(Math.Abs(w * Math.Sin(rad)) + Math.Abs(h * Math.Cos(rad))) : h;
            using (Bitmap src = ((RasterImage)img).ToBitmap())
            using (Bitmap dst = new Bitmap(nw, nh, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(dst))
                {
                    g.Clear(fill);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.TranslateTransform(nw / 2f, nh / 2f);
                    g.RotateTransform(angle / 100f);
                    g.DrawImage(src, -w / 2f, -h / 2f, w, h);
                }
                using (RasterImage r = new RasterImage(dst))
                    img.SetBits(r.GetBits(), nw, nh);
            }
        }

        #endregion
    }
}
