/*
 * Command-line pipeline that passes one photo through the imaging stages in turn, each taking the
 * previous stage's output: colour corrections on a Bitmap, a file-based sepia edit, sheet
 * rendering, watermarking, then a JPEG write. Returns 1 on wrong arguments, else 0 after printing
 * the output's pixel size.
 */
using System;
using System.Drawing;
using System.IO;
using fenvavik.utils.Image;
using fenvavik.utils.Image.Editing;
using Leadtools;
using QuadaLor.WaterMark;

namespace fenvavik.example
{
    /// <summary>
    /// Loads a photo, brightens and saturates it, turns it to sepia, puts it on a 15x10 cm sheet
    /// with a border, stamps the watermark and writes the result as JPEG.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Exactly two arguments are needed, the input image path and the output path.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: example <in image> <out jpeg>");
                return 1;
            }
            ImageProcessing imProc = new ImageProcessing("Codecs");
            Bitmap photo = imProc.LoadImageAsBitmap(args[0]);

            ImageCorrectionList corrections = new ImageCorrectionList();
            corrections.Brightness = 150;
            corrections.Saturation = 300;
            corrections.Process(photo);
            // EditImageProcess is built from a file path, so the corrected bitmap is handed over
            // as a temporary PNG.
            string corrected = Path.Combine(Path.GetTempPath(), "example-corrected.png");
            ImageProcessing.SaveBitmapAsPng(photo, corrected);

            EditImageProcess edit = new EditImageProcess(corrected, photo.Width, photo.Height);
            edit.addSepia();
            RasterImage edited = (RasterImage)edit.ExecuteCommands();
            Bitmap sepia = edited.ToBitmap();

            Sheet changed;
            Sheet sheet = new Sheet(152, 102, 150, 3, Color.White);
            Bitmap print = new QuadaLorRender(imProc).BitmapRenderGdiPlus(sepia, Color.White, sheet, QuadaLorRender.ImageToPaperAdjust.FillImageInPaper, out changed);
            ConfigImageWaterMark config = new ConfigImageWaterMark();
            config.PercentImageWidth = 20;
            config.PercentImageLeft = 78;
            config.PercentImageTop = 78;
            Bitmap marked = ImageWaterMark.RenderImageWaterMark(print, config);
            // Quality 90 is on SaveBitmapAsJpeg's 0-100 scale. That method writes through a
            // stream, so a backslash output path also works under Mono.
            ImageProcessing.SaveBitmapAsJpeg(marked, args[1], 90);
            Console.WriteLine(String.Format("{0}: {1}x{2} px", args[1], marked.Width, marked.Height));
            return 0;
        }
    }
}
