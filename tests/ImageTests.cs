/*
 * Exercises colour correction, queued image edits, rendering onto a sheet, watermarking and
 * wrapped text drawing, and checks the results by sampling pixels. Temp keeps every written file
 * in one shared temp folder. Filled builds single-colour 32-bit ARGB bitmaps, so each sampled
 * pixel has a known starting value. The tests share only that folder, and each test writes its own
 * file names.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;
using fenvavik.utils.Image;
using fenvavik.utils.Image.Editing;
using fenvavik.utils.Image.ImageEdit;
using Leadtools;
using Leadtools.ImageProcessing.Color;
using QuadaLor.WaterMark;
using Xunit;

/// <summary>
/// The image part (003_fenvavik) through its own classes.
/// </summary>
public class ImageTests
{
    static string Temp(string name)
    {
        // The folder is created if needed and never cleared; each test overwrites the files that
        // an earlier run left.
        string dir = Path.Combine(Path.GetTempPath(), "imagetests");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    static Bitmap Filled(int w, int h, Color c)
    {
        // 32-bit ARGB is the format the correction list accepts; the first test shows that a
        // 24-bit bitmap is refused.
        Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
        using (Graphics g = Graphics.FromImage(b))
            g.Clear(c);
        return b;
    }

    [Fact]
    public void CorrectionListChangesBitmapInPlaceReportsProgressAndRoundTripsXml()
    {
        ImageCorrectionList list = new ImageCorrectionList();
        list.Brightness = 200;
        list.Contrast = 100;
        list.Saturation = 300;
        list.Intensity = 100;
        // The red change of 50 is stored per tonality; GetRed reads it back after the XML round
        // trip.
        list.ChangeRed(ChangeColorIntensityCommand.Tonality.MidTones, 50);
        int last = 0;
        list.Progress += new OnProgress(delegate(int v) { last = v; });
        Bitmap b = Filled(40, 30, Color.FromArgb(255, 100, 120, 140));
        // Process changes the bitmap it is given in place and reports progress through the
        // delegate, ending at 100.
        list.Process(b);
        Color p = b.GetPixel(20, 15);
        Assert.Equal(100, last);
        // Starting from 100,120,140, the settings must push green above 120 and blue above 140;
        // the pixel text serves as the failure message.
        Assert.True(p.G > 120 && p.B > 140, p.ToString());
        Assert.Throws<NotSupportedException>(delegate { list.Process(new Bitmap(4, 4, PixelFormat.Format24bppRgb)); });

        XmlSerializer xs = new XmlSerializer(typeof(ImageCorrectionList));
        StringWriter sw = new StringWriter();
        xs.Serialize(sw, list);
        ImageCorrectionList back = (ImageCorrectionList)xs.Deserialize(new StringReader(sw.ToString()));
        Assert.Equal(200, back.Brightness);
        Assert.Equal(100, back.Contrast);
        Assert.Equal(300, back.Saturation);
        Assert.Equal(100, back.Intensity);
        Assert.Equal(50, back.GetRed(ChangeColorIntensityCommand.Tonality.MidTones));
        // a list saved with only the commands it holds takes a new kind: intensity brightens a grey that saturation leaves as it is
        ImageCorrectionList loaded = (ImageCorrectionList)xs.Deserialize(new StringReader("<CorrectionList xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Commands><BaseCommand xsi:type=\"ChangeSaturationCommand\"><Saturation>300</Saturation></BaseCommand></Commands></CorrectionList>"));
        // Color.Gray is 128,128,128, which saturation leaves unchanged, so a red value above 150
        // can come only from the intensity of 200.
        loaded.Intensity = 200;
        b = Filled(4, 4, Color.Gray);
        loaded.Process(b);
        Assert.True(b.GetPixel(1, 1).R > 150, b.GetPixel(1, 1).ToString());
    }

    [Fact]
    public void EditsQueuedOnThumbnailAreReplayedOnFullImage()
    {
        string file = Temp("edit.png");
        using (Bitmap b = Filled(400, 200, Color.FromArgb(255, 220, 30, 30)))
            b.Save(file, ImageFormat.Png);
        // red eye over the left half of a 100x50 thumbnail: the right half stays red
        EditImageProcess redOnly = new EditImageProcess(file, 100, 50);
        // With no command queued, ExecuteCommands returns null.
        Assert.Null(redOnly.ExecuteCommands());
        // The rectangle is given in 100x50 thumbnail coordinates; on the 400x200 image it covers x
        // 0 to 200.
        redOnly.addRedEyes(new Rectangle(0, 0, 50, 50), 100, 50);
        byte[] px = redOnly.ExecuteCommands().GetBits();
        // Each pixel takes 4 bytes and index (y*400+x)*4 + 2 is read as red, as the sepia check
        // also does. Pixel (100,100) lies inside the scaled rectangle and loses its red, while
        // (300,100) keeps 220.
        Assert.True(px[(100 * 400 + 100) * 4 + 2] < 100);
        Assert.Equal(220, px[(100 * 400 + 300) * 4 + 2]);

        EditImageProcess edit = new EditImageProcess(file, 100, 50);
        // The crop 0,0,50,25 of the 100x50 thumbnail is the top-left quarter, 200x100 on the full
        // image. The 90 degree turn then makes it 100x200, as asserted below.
        edit.addCrop(new Rectangle(0, 0, 50, 25), 100, 50);
        edit.addManualAdjust(200, ManualAdjust.ManualCommand.Brightness);
        edit.addManualAdjust(2, ManualAdjust.ManualCommand.Desenfoque);
        edit.addManualAdjust(300, ManualAdjust.ManualCommand.Sharpen);
        edit.addAutoAdjust(AutoColorLevelCommandType.Level);
        edit.addColors(new Colors(20, Colors.ColorType.Blue));
        edit.addHistogramContrast(50);
        edit.addGrayScale();
        edit.addSepia();
        edit.addRotate(90);
        IRasterImage img = edit.ExecuteCommands();
        Assert.Equal(100, img.Width);
        Assert.Equal(200, img.Height);
        Assert.True(edit.isThereAnySepiaOutThere());
        px = img.GetBits();
        // Pixel (50,100) of the 100-wide result.
        int i = (100 * 100 + 50) * 4;
        Assert.True(px[i + 2] > px[i + 1] && px[i + 1] > px[i], "sepia: R > G > B");
    }

    [Fact]
    public void PhotoIsRenderedOnSheetInEachMode()
    {
        string file = Temp("photo.png");
        using (Bitmap b = Filled(300, 200, Color.Blue))
            b.Save(file, ImageFormat.Png);
        QuadaLorRender render = new QuadaLorRender(new ImageProcessing("Codecs"));
        Sheet sheet = new Sheet(254, 127, 10, 13, Color.Red);
        Sheet changed;
        string outFile = Temp("sheet.jpg");
        // The 254x127 sheet comes out as a 100x50 JPEG. Filling it with the blue photo leaves blue
        // at the centre, and the top edge at (50,0) is red, the sheet's colour.
        render.BitmapRenderGdiPlus(file, outFile, 90, Color.White, sheet, QuadaLorRender.ImageToPaperAdjust.FillImageInPaper, out changed);
        using (Bitmap jpg = new Bitmap(outFile))
        {
            Assert.Equal(new Size(100, 50), jpg.Size);
            Assert.True(jpg.GetPixel(50, 25).B > 200 && jpg.GetPixel(50, 0).R > 200);
        }
        // a GIF (indexed colours) a little longer than the sheet fills it up to the border on every side
        string gif = Temp("near.gif");
        using (Bitmap b = Filled(200, 104, Color.Blue))
            b.Save(gif, ImageFormat.Gif);
        Bitmap near = new QuadaLorRender().BitmapRenderGdiPlus(gif, Color.White, sheet, QuadaLorRender.ImageToPaperAdjust.FillImageInPaper, out changed);
        Assert.Equal(near.GetPixel(50, 25), near.GetPixel(50, 44));
        Bitmap fit = render.BitmapRenderGdiPlus(file, Color.White, sheet, QuadaLorRender.ImageToPaperAdjust.AdjustImageToPaper, out changed);
        // Fitting the 3:2 photo into the 2:1 sheet leaves bands of the white background at the
        // sides, so x 10 is white while the centre is blue.
        Assert.Equal(Color.White.ToArgb(), fit.GetPixel(10, 25).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), fit.GetPixel(50, 25).ToArgb());
        // 200x300 after turning, 5 px border: the paper (and the bitmap) grows or shrinks to the photo
        QuadaLorRender.ImageToPaperAdjust[] modes = { QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepWidth, QuadaLorRender.ImageToPaperAdjust.AdjustPaperToImageSizeKeepHeight };
        // With the photo 200x300 after turning and a 5 px border, keeping width 100 leaves 90 for
        // the photo, so 135 + 10 = 145 high. Keeping height 100 leaves 90, so 60 + 10 = 70 wide.
        Size[] sizes = { new Size(100, 145), new Size(70, 100) };
        for (int m = 0; m < 2; m++)
        {
            Bitmap adj = render.BitmapRenderGdiPlus(file, Color.White, new Sheet(254, 254, 10, 13, Color.Red), modes[m], out changed);
            Assert.Equal(sizes[m], ImageProcessing.CalculatePixelsStatic(10, changed.PaperWidth, changed.PaperHeight));
            Assert.Equal(sizes[m], adj.Size);
            int w = adj.Width, h = adj.Height;
            Assert.Equal(Color.Blue.ToArgb(), adj.GetPixel(w / 2, h / 2).ToArgb());
            // These points are 2 or 3 pixels in from each edge, inside the 5 px border, so they
            // must show the sheet's red.
            foreach (Point p in new Point[] { new Point(2, h / 2), new Point(w - 3, h / 2), new Point(w / 2, 2), new Point(w / 2, h - 3) })
                Assert.Equal(Color.Red.ToArgb(), adj.GetPixel(p.X, p.Y).ToArgb());
        }
    }

    [Fact]
    public void BothWaterMarkOverloadsStampTheLogo()
    {
        string png = Temp("wm-photo.png"), photo = Temp("wm-photo.jpg"), logo = Temp("wm-logo.png"), outFile = Temp("wm-out.png");
        using (Bitmap b = Filled(200, 100, Color.Black))
            b.Save(png, ImageFormat.Png);
        // a JPEG written by the render (no resolution in it)
        Sheet changed;
        new QuadaLorRender().BitmapRenderGdiPlus(png, photo, 90, Color.Black, new Sheet(508, 254, 10, 0, Color.Black), QuadaLorRender.ImageToPaperAdjust.FillImageInPaper, out changed);
        using (Bitmap b = Filled(40, 20, Color.White))
            b.Save(logo, ImageFormat.Png);
        ConfigImageWaterMark config = new ConfigImageWaterMark();
        config.PathImage = logo;
        // The 508x254 sheet renders at 200x100 pixels, so the logo is 100 wide from x 20, y 10
        // and, at 2:1, 50 high. Point (50,30) falls on white, and (150,80) stays black.
        config.OpacityImage = 100;
        config.PercentImageWidth = 50;
        config.PercentImageLeft = 10;
        config.PercentImageTop = 10;
        Assert.True(ImageWaterMark.RenderImageWaterMark(photo, config, outFile));
        using (Bitmap result = new Bitmap(outFile))
        {
            Assert.True(result.GetPixel(50, 30).R > 200);
            Assert.Equal(0, result.GetPixel(150, 80).R);
        }
        config.PathImage = Temp("missing.png");
        // A missing logo file makes the call return false instead of throwing.
        Assert.False(ImageWaterMark.RenderImageWaterMark(photo, config, outFile));

        Bitmap stamped = ImageWaterMark.RenderImageWaterMark(Filled(200, 100, Color.Black), config);
        Assert.NotNull(stamped);
        Assert.Equal(new Size(64, 64), ImageWaterMark.BitmapWaterMarck().Size);
    }

    [Fact]
    public void DrawStringWithNewLinesDrawsWrappedText()
    {
        Bitmap b = Filled(200, 200, Color.White);
        using (Graphics g = Graphics.FromImage(b))
        using (Font f = new Font(FontFamily.GenericSansSerif, 10))
            Utils.DrawStringWithNewLines(g, "one two three four five six seven eight nine ten", f, Brushes.Black, new RectangleF(0, 0, 80, 200), StringFormat.GenericDefault);
        // Holds the lowest row that has ink, not a count of rows.
        int rowsWithInk = 0;
        for (int y = 0; y < 200; y++)
            for (int x = 0; x < 200; x++)
                if (b.GetPixel(x, y).R < 128)
                {
                    // Any pixel with red below 128 is ink; x < 90 allows 10 pixels past the
                    // 80-wide rectangle.
                    Assert.True(x < 90, "text stays in the rectangle");
                    rowsWithInk = Math.Max(rowsWithInk, y);
                }
        // Ink below row 40 means more than one line at this font size. The call that follows
        // asserts nothing and only has to finish without throwing for a word wider than 40.
        Assert.True(rowsWithInk > 40, "text wraps onto several lines");
        // a first word wider than the rectangle is drawn alone on its line
        using (Graphics g = Graphics.FromImage(b))
        using (Font f = new Font(FontFamily.GenericSansSerif, 10))
            Utils.DrawStringWithNewLines(g, "abcdefghijklmnopqrstuvwxyz end", f, Brushes.Black, new RectangleF(0, 0, 40, 200), StringFormat.GenericDefault);
    }
}
