/*
 * Collects image edits as command objects and replays them, in the order they were added, against
 * an image obtained through imgProc. The add methods only append to aCommands,
 * removeRotateCommands and removeCommands prune it, and the isThereAny methods scan it; the image
 * is not touched until ExecuteCommands. Each ExecuteCommands call fetches the image again from
 * strImagePath, so queued edits apply to a fresh image and do not stack on a previous run. The
 * result is also kept in img, which GetRasterImage overwrites too. Rectangles given in thumbnail
 * coordinates are scaled to the image's current size only at execution time.
 */
using System;
using System.Drawing;
using fenvavik.utils.Image;
using Leadtools;
using System.Collections;
using Leadtools.ImageProcessing.Color;
using System.Threading;
using System.Reflection;

namespace fenvavik.utils.Image
{
    public class EditImageProcess
    {
        public enum ImageCommands { REDEYES, CROP, GRAYSCALE, SEPIA, MANUALADJUST, AUTOADJUST, ROTATE, RGB }

        ImageProcessing imgProc;
        string strImagePath;
        /// <summary>
        /// Ordered queue of the command objects added below; every entry is read back as
        /// ImageEdit.EditCommand to find its type.
        /// </summary>
        ArrayList aCommands;

        int imageWidth;
        int imageHeight;
        /// <summary>
        /// Last image fetched by GetRasterImage or ExecuteCommands; each of those calls replaces
        /// it.
        /// </summary>
        IRasterImage img;
        /// <summary>
        /// Stores the path and sizes only; the image is not read until GetRasterImage or
        /// ExecuteCommands.
        /// </summary>
        public EditImageProcess(string imagePath, int imageWidth, int imageHeight)
        {
            // The processing code path is the directory of the executing assembly.
            imgProc = new ImageProcessing(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
            aCommands = new ArrayList();
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            strImagePath = imagePath;
        }

        public EditImageProcess(string imagePath)
        {

            // Passes the literal shown as the code path; setting CodePath afterwards swaps in a
            // processor built from another path.
            imgProc = new ImageProcessing("n");
            aCommands = new ArrayList();
            strImagePath = imagePath;

        }
        /// <summary>
        /// Write-only: each set discards the current processor and builds a new one from value, so
        /// it must happen before ExecuteCommands for that run to use it.
        /// </summary>
        public string CodePath 
        {
            set 
            {
                imgProc = new ImageProcessing(value);
                 
            }
        }


        //---------------------------------------
        public bool addRedEyes(Rectangle rc, int ThumbWidth, int ThumbHeight)
        {
            // The rectangle stays in thumbnail coordinates together with the thumbnail size, and
            // is converted to image pixels only when the commands run.
            ImageEdit.RedEyes red = new fenvavik.utils.Image.ImageEdit.RedEyes(rc, ThumbWidth, ThumbHeight);
            aCommands.Add(red);
            return true;
        }

        public bool addAutoAdjust(AutoColorLevelCommandType ct)
        {
            ImageEdit.AutoAdjust auto = new fenvavik.utils.Image.ImageEdit.AutoAdjust(ct, AutoColorLevelCommandFlags.None);
            aCommands.Add(auto);
            return true;
        }

        public bool addMegaColor(ImageEdit.MegaColor megacolor)
        {
            // A null command is rejected with false and the queue is left unchanged.
            if (megacolor != null)
                aCommands.Add(megacolor);
            else
                return false;

            return true;
        }
        public bool addColors(ImageEdit.Colors c)
        {
            if (c != null)
                aCommands.Add(c);

            else
                return false;

            return true;
        }

        public bool addCrop(Rectangle rc, int ThumbWidth, int ThumbHeight)
        {
            // Kept in thumbnail coordinates like red-eye rectangles and scaled when the commands
            // run.
            ImageEdit.Crop cr = new fenvavik.utils.Image.ImageEdit.Crop(rc, ThumbWidth, ThumbHeight);
            aCommands.Add(cr);
            return true;

        }

        public bool addGrayScale()
        {
            ImageEdit.GrayScale grey = new fenvavik.utils.Image.ImageEdit.GrayScale( );
            aCommands.Add(grey);
            return true;
        }

        public bool addManualAdjust(double dVal, ImageEdit.ManualAdjust.ManualCommand  m )
        {
            ImageEdit.ManualAdjust manualAdjust = new fenvavik.utils.Image.ImageEdit.ManualAdjust(dVal, m);
            aCommands.Add(manualAdjust);
            return true;
        }
        public bool addManualAdjust(ImageEdit.ManualAdjust m)
        {

            // Queues m as given, without the null check addColors and addMegaColor make.
            aCommands.Add(m);
            return true;
        }

        public bool addSepia()
        {

            ImageEdit.Sepia sepia = new fenvavik.utils.Image.ImageEdit.Sepia( );
            aCommands.Add(sepia);
            return true;
        }

        public bool addRotate(int grados)
        {

            // grados is stored as given; ExecuteCommands multiplies it by 100 when rotating.
            ImageEdit.Rotate rotate = new fenvavik.utils.Image.ImageEdit.Rotate(grados);
            aCommands.Add(rotate);
            return true;
        }

        public bool addHistogramContrast(int val)
        {
            ImageEdit.HistogramContrast hg = new fenvavik.utils.Image.ImageEdit.HistogramContrast(val);
            aCommands.Add(hg);
            return true;
        }

        /// <summary>
        /// Keeps every non-rotation command in its original relative order, then replaces the queue
        /// with a shallow copy, so the same command objects stay queued. Returns true in every
        /// case, including an empty queue.
        /// </summary>
        public bool removeRotateCommands()
        {
            ArrayList aTemp = new ArrayList();
            if(aCommands.Count == 0)
                return true;

            for (int i = 0; i < aCommands.Count; i++)
            {
                if (((ImageEdit.EditCommand)aCommands[i]).CommandType != ImageEdit.EditCommand.ImageCommandType.ROTATE)
                    aTemp.Add(aCommands[i]);
            }
            aCommands.Clear();
            aCommands = (ArrayList)aTemp.Clone();
            return true;
        }

        /// <summary>
        /// Empties the queue only; the image held in img is left as it is.
        /// </summary>
        public bool removeCommands()
        {
            if(aCommands.Count != 0)
                aCommands.Clear();

            return true;
        }

        /// <summary>
        /// Fetches the unedited image, keeps it in img and returns it, or returns null if fetching
        /// throws.
        /// </summary>
        public IRasterImage GetRasterImage()
        {

            try
            {
                img = imgProc.LoadImage(strImagePath);
                return img;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the edited image, or null when the queue is empty (nothing is fetched then) or
        /// when any command throws. Commands after a failing one are not run. An exception from
        /// fetching the image is not caught here and reaches the caller.
        /// </summary>
        public IRasterImage ExecuteCommands()
        {
            if (aCommands.Count == 0)
                return null;

            ImageEdit.RedEyes red;
            ImageEdit.AutoAdjust auto;
            ImageEdit.Crop cr;
            ImageEdit.ManualAdjust manual;
            ImageEdit.Rotate r;
            ImageEdit.Colors c;
            ImageEdit.MegaColor m;
            ImageEdit.HistogramContrast hg;
            
            bool hasErrors = false;

            img = imgProc.LoadImage(strImagePath);
            
            // Reused across iterations; the red-eye and crop cases set all four fields before
            // using it.
            Rectangle rc = new Rectangle();
            for (int i = 0; i < aCommands.Count; i++)
            {
                try
                {
                    switch (((ImageEdit.EditCommand)aCommands[i]).CommandType)
                    {

                        case ImageEdit.EditCommand.ImageCommandType.REDEYES:
                            red = (ImageEdit.RedEyes)aCommands[i];
                            // Scaled by image size over thumbnail size, with integer division
                            // after the multiply. X 50 on a 200-wide thumbnail of a 2000-wide
                            // image gives 500. A thumbnail size of 0 throws DivideByZeroException,
                            // which ends the run with null.
                            rc.X = (img.Width * red.Rectangle.X) / red.ThumbWidth;
                            rc.Y = (img.Height * red.Rectangle.Y) / red.ThumbHeight;
                            rc.Width = (img.Width * red.Rectangle.Width) / red.ThumbWidth;
                            rc.Height = (img.Height * red.Rectangle.Height) / red.ThumbHeight;
                            

                            // An ellipse inscribed in rc is added to the image's region before
                            // RedEye, and the region is emptied afterwards so it does not stay set
                            // for later commands.
                            img.AddEllipseToRegion(null, rc, RasterRegionCombineMode.Or);
                            imgProc.RedEye(img);

                            img.MakeRegionEmpty();

                            // Each handled command is followed by a 100 ms pause, so a run takes
                            // at least 100 ms per command.
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.AUTOADJUST:
                            auto = (ImageEdit.AutoAdjust)aCommands[i];
                            imgProc.AutoColorLevel(img, auto.cType, auto.cFlag);
                            
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.CROP:
                            cr = (ImageEdit.Crop)aCommands[i];
                            rc = cr.Rectangle;                            
                            rc.X = (img.Width * cr.Rectangle.X) / cr.ThumbWidth;
                            rc.Y = (img.Height * cr.Rectangle.Y) / cr.ThumbHeight;
                            rc.Width = (img.Width * cr.Rectangle.Width) / cr.ThumbWidth;
                            rc.Height = (img.Height * cr.Rectangle.Height) / cr.ThumbHeight;

                            // Cropping changes img.Width and img.Height, so red-eye or crop
                            // rectangles queued after this are scaled against the cropped size.
                            imgProc.CropImage(img, rc.X, rc.Y, rc.Width, rc.Height);
                            
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.GRAYSCALE: 
                            ImageEdit.GrayScale cg = (ImageEdit.GrayScale)aCommands[i];
                            imgProc.GrayScaleImage(img);
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.MANUALADJUST:
                            manual = (ImageEdit.ManualAdjust)aCommands[i];
                            // val is a double truncated by the int cast, so 12.7 becomes 12. A
                            // ManualCommand with no case here changes nothing but still pauses.
                            switch (manual.mCommand)
                            {
                                case ImageEdit.ManualAdjust.ManualCommand.Brightness:
                                    imgProc.ChangeBrightness((int)manual.val, img);
                                    break;
                                case ImageEdit.ManualAdjust.ManualCommand.Contrast:
                                    imgProc.ChangeContrast((int)manual.val, img);
                                    break;
                                case ImageEdit.ManualAdjust.ManualCommand.Desenfoque:
                                    imgProc.GaussImage((int)manual.val, img);
                                    break;
                                case ImageEdit.ManualAdjust.ManualCommand.Intensidad:
                                    imgProc.SaturateImage((int)manual.val, img);
                                    break;
                                case ImageEdit.ManualAdjust.ManualCommand.Sharpen:
                                    imgProc.ChangeSharpness((int)manual.val, img);
                                    break;
                            }
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.SEPIA:
                            ImageEdit.Sepia cs = (ImageEdit.Sepia)aCommands[i];
                            imgProc.SepiaImage(img);
                            Thread.Sleep(100);
                            break;

                        case ImageEdit.EditCommand.ImageCommandType.ROTATE:
                            r = (fenvavik.utils.Image.ImageEdit.Rotate)aCommands[i];
                            // The angle is multiplied by 100, so 90 is passed as 9000, with white
                            // as the color argument.
                            imgProc.Rotate(img, r.GradosRotacion * 100, true, System.Drawing.Color.White);
                            Thread.Sleep(100);
                            break;
                        case ImageEdit.EditCommand.ImageCommandType.COLORS:
                            c = (fenvavik.utils.Image.ImageEdit.Colors)aCommands[i];
                            // Changes one channel by c.Value and passes 0 for the other two; a
                            // ColorType with no case leaves the image unchanged.
                            switch (c.Color)
                            {
                                case ImageEdit.Colors.ColorType.Red:
                                    imgProc.ChangeRGB(c.Value, 0, 0, img);
                                    break;
                                case ImageEdit.Colors.ColorType.Blue:
                                    imgProc.ChangeRGB(0, 0, c.Value, img);
                                    break;                                
                                case ImageEdit.Colors.ColorType.Green:
                                    imgProc.ChangeRGB(0, c.Value, 0, img);
                                    break;
                                    
                            }                            
                            Thread.Sleep(100);
                            break;
                        case ImageEdit.EditCommand.ImageCommandType.HISTOGRAMCONTRAST: 
                            hg = (fenvavik.utils.Image.ImageEdit.HistogramContrast)aCommands[i];
                            imgProc.ChangeContrastHistogram(hg.Value, img);
                            
                            Thread.Sleep(100);
                            break;
                        case ImageEdit.EditCommand.ImageCommandType.MEGACOLOR:
                            m = (ImageEdit.MegaColor)aCommands[i];
                            // Unlike COLORS, all three channel values come from the command and
                            // are applied in one call.
                            imgProc.ChangeRGB(m.ValueRed, m.ValueGreen, m.ValueBlue, img);
                            Thread.Sleep(100);
                            break;
                    }
                }
                catch
                {
                    // Any exception stops the run and returns null, while img keeps the edits
                    // already applied before the failure.
                    hasErrors = true;
                    return null;
                }

            }
            if (!hasErrors)
                return img;
            else
                return null;
        }


        /// <summary>
        /// True as soon as one queued command is sepia; false for an empty queue.
        /// </summary>
        public bool isThereAnySepiaOutThere()
        {
            if(aCommands.Count == 0)
                return false;

            for (int i = 0; i < aCommands.Count; i++)
            {
                if (((ImageEdit.EditCommand)aCommands[i]).CommandType == ImageEdit.EditCommand.ImageCommandType.SEPIA)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Same scan as isThereAnySepiaOutThere, looking for a grayscale command.
        /// </summary>
        public bool isThereAnyGrayScaleOutThere()
        {
            if (aCommands.Count == 0)
                return false;

            for (int i = 0; i < aCommands.Count; i++)
            {
                if (((ImageEdit.EditCommand)aCommands[i]).CommandType == ImageEdit.EditCommand.ImageCommandType.GRAYSCALE)
                    return true;
            }
            return false;
        }


    }
}
