// Replacement for the Leadtools imaging SDK (Leadtools namespace): a raster image on System.Drawing.
// It holds 32-bit B,G,R,A pixels, either its own or a caller's locked buffer (used in place, not
// copied), and an elliptic region that limits which pixels a processing step may change.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Leadtools
{
    /// <summary>
    /// Memory options of a raster image; User means the caller supplies the pixels.
    /// </summary>
    [Flags]
    public enum RasterMemoryFlags { Conventional = 1, User = 2 }

    /// <summary>
    /// Byte order of the pixels in memory.
    /// </summary>
    public enum RasterByteOrder { Bgr }

    /// <summary>
    /// LeftTop: rows run top-down in memory; LeftBottom: rows run bottom-up.
    /// </summary>
    public enum RasterViewPerspective { LeftTop, LeftBottom }

    /// <summary>
    /// How a new shape joins the region.
    /// </summary>
    public enum RasterRegionCombineMode { Or }

    /// <summary>
    /// An image that processing changes in place. Pixels are read and written as top-down
    /// B,G,R,A rows without padding.
    /// </summary>
    public interface IRasterImage
    {
        int Width { get; }
        int Height { get; }
        void AddEllipseToRegion(object xform, Rectangle rc, RasterRegionCombineMode mode);
        void MakeRegionEmpty();
        /// <summary>
        /// Returns a copy of the pixels.
        /// </summary>
        byte[] GetBits();
        /// <summary>
        /// Replaces the pixels. At the same size only pixels inside the region (if any) change;
        /// a new size drops the region.
        /// </summary>
        void SetBits(byte[] bits, int width, int height);
    }

    /// <summary>
    /// 32-bit raster image, with its own pixels or a caller's buffer.
    /// </summary>
    public class RasterImage : IRasterImage, IDisposable
    {
        int width;
        int height;
        byte[] bits;
        IntPtr userData = IntPtr.Zero;
        bool bottomUp;
        ArrayList region = new ArrayList();

        /// <summary>
        /// Creates an image header; with RasterMemoryFlags.User the pixels come from SetUserData.
        /// </summary>
        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order,
            RasterViewPerspective view, object palette, object userData)
        {
            if (bitsPerPixel != 32)
                throw new NotSupportedException("Only 32 bits per pixel are supported");
            this.width = width;
            this.height = height;
            bottomUp = view == RasterViewPerspective.LeftBottom;
            if ((flags & RasterMemoryFlags.User) == 0)
                bits = new byte[width * height * 4];
        }

        /// <summary>
        /// Creates an image holding a copy of the bitmap's pixels.
        /// </summary>
        public RasterImage(Bitmap bitmap)
        {
            width = bitmap.Width;
            height = bitmap.Height;
            BitmapData d = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            bits = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                Marshal.Copy(new IntPtr(d.Scan0.ToInt64() + (long)y * d.Stride), bits, y * width * 4, width * 4);
            bitmap.UnlockBits(d);
        }

        public int Width { get { return width; } }
        public int Height { get { return height; } }

        /// <summary>
        /// Uses the caller's buffer as the pixels from now on, without copying it.
        /// </summary>
        public int SetUserData(IntPtr data, int size)
        {
            userData = data;
            bits = null;
            return size;
        }

        public void AddEllipseToRegion(object xform, Rectangle rc, RasterRegionCombineMode mode)
        {
            region.Add(rc);
        }

        public void MakeRegionEmpty()
        {
            region.Clear();
        }

        /// <summary>
        /// True when the region is empty or the pixel centre lies in one of its ellipses.
        /// </summary>
        bool InRegion(int x, int y)
        {
            if (region.Count == 0)
                return true;
            foreach (Rectangle rc in region)
            {
                double dx = (x + 0.5 - rc.X - rc.Width / 2.0) / (rc.Width / 2.0);
                double dy = (y + 0.5 - rc.Y - rc.Height / 2.0) / (rc.Height / 2.0);
                if (dx * dx + dy * dy <= 1)
                    return true;
            }
            return false;
        }

        IntPtr Row(int y)
        {
            return new IntPtr(userData.ToInt64() + (long)(bottomUp ? height - 1 - y : y) * width * 4);
        }

        public byte[] GetBits()
        {
            if (userData == IntPtr.Zero)
                return (byte[])bits.Clone();
            byte[] b = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                Marshal.Copy(Row(y), b, y * width * 4, width * 4);
            return b;
        }

        public void SetBits(byte[] newBits, int newWidth, int newHeight)
        {
            if (newWidth != width || newHeight != height)
            {
                if (userData != IntPtr.Zero)
                    throw new NotSupportedException("The size of a caller's buffer can't change");
                width = newWidth;
                height = newHeight;
                region.Clear();
                bits = newBits;
                return;
            }
            if (region.Count > 0)
            {
                byte[] old = GetBits();
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        if (!InRegion(x, y))
                            Buffer.BlockCopy(old, (y * width + x) * 4, newBits, (y * width + x) * 4, 4);
            }
            if (userData == IntPtr.Zero)
                bits = newBits;
            else
                for (int y = 0; y < height; y++)
                    Marshal.Copy(newBits, y * width * 4, Row(y), width * 4);
        }

        /// <summary>
        /// Returns a new 32bppArgb bitmap with a copy of the pixels.
        /// </summary>
        public Bitmap ToBitmap()
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData d = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            byte[] b = GetBits();
            for (int y = 0; y < height; y++)
                Marshal.Copy(b, y * width * 4, new IntPtr(d.Scan0.ToInt64() + (long)y * d.Stride), width * 4);
            bmp.UnlockBits(d);
            return bmp;
        }

        /// <summary>
        /// Releases the pixels; a caller's buffer stays the caller's.
        /// </summary>
        public void Dispose()
        {
            userData = IntPtr.Zero;
            bits = null;
        }
    }
}
