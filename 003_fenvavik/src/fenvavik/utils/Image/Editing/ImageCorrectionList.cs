/*
 * Keeps at most one command of each of five correction kinds in a five-slot array and applies them
 * to an image. The Intensity, Saturation, Contrast, Brightness, PreserveLuminance and colour
 * accessors each call a Check method first, which creates the command on first use, appends it at
 * currentCommandCount and caches a typed reference, so commands run in the order they were first
 * touched. Process(Bitmap) exposes a locked 32bpp bitmap to Leadtools as a RasterImage over the
 * same memory, and Process(IRasterImage) runs the commands in array order, raising Progress after
 * each one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Leadtools;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
    [XmlRoot("CorrectionList", Namespace = "", IsNullable = true)]
    public class ImageCorrectionList : ICommand
    {
        /// <summary>
        /// Each flag means its command already sits in commands and its cached reference below is
        /// set; the Check methods and the Commands setter keep them in step.
        /// </summary>
        bool hasColorCorrect=false;
        bool hasIntensity=false;
        bool hasSaturation=false;
        bool hasBrightness=false;
        bool hasContrast=false; 

        ChangeColorIntensityCommand ccic;
        ChangeIntensityCommand cic;
        ChangeBrightnessCommand cbc;
        ChangeSaturationCommand csc;
        ChangeContrastCommand ccc;

        /// <summary>
        /// Slots 0 to currentCommandCount-1 hold the commands Process runs; the next Check method
        /// writes into slot currentCommandCount.
        /// </summary>
        BaseCommand[] commands;
        /// <summary>
        /// Value carried along for the caller; Clone copies the reference, not the object.
        /// </summary>
        object imageTag;
        int currentCommandCount;

        public BaseCommand[] Commands
        {
            get { return commands; }
            // Rebuilds the count, flags and cached references from the new array; null entries are
            // not counted. If one kind appears twice, the later entry becomes the cached
            // reference. Entries of other kinds still count but get no reference. A shorter array
            // is widened to the five slots the Check methods write into.
            set 
            { 
                Array.Resize(ref value, Math.Max(5, value.Length));
                commands = value;
                // Starts from the widened length and the loop subtracts each null slot, so a
                // two-entry array is padded to five and the three padding nulls bring the count
                // back to 2.
                this.currentCommandCount = value.Length;
                if (currentCommandCount > 0)
                {
                    foreach (BaseCommand command in commands)
                    {
                        if (command == null)
                        {
                            currentCommandCount--;
                            continue;
                        }
                        switch (command.CommandType)
                        {
                            case CommandType.ChangeColorIntensityCommand:
                                ccic = (ChangeColorIntensityCommand)command;
                                hasColorCorrect = true;
                                break;
                            case CommandType.ChangeBrightness:
                                cbc = (ChangeBrightnessCommand)command;
                                hasBrightness = true;
                                break;
                            case CommandType.ChangeContrast:
                                ccc = (ChangeContrastCommand)command;
                                hasContrast = true;
                                break;
                            case CommandType.ChangeIntensity:
                                cic = (ChangeIntensityCommand)command;
                                hasIntensity = true;
                                break;
                            case CommandType.ChangeSaturation:
                                csc = (ChangeSaturationCommand)command;
                                hasSaturation = true;
                                break;

                        }
                    }
                }
            }
        }
        public object ImageTag
        {
            get{return imageTag;}
            set{imageTag=value;}
        }
        /// <summary>
        /// Empty list: five null slots and a count of zero, so Process does nothing until a Check
        /// method or the Commands setter adds entries.
        /// </summary>
        public ImageCorrectionList()
        {
            currentCommandCount=0;
            commands=new BaseCommand[5];
        }
        /// <summary>
        /// Adds a zeroed colour command with luminance preserved on the first call and does nothing
        /// afterwards; the four Check methods below follow the same pattern for their kinds.
        /// </summary>
        internal void CheckColorIntensityCommand()
        {
            if (!hasColorCorrect)
            {
                ccic=new ChangeColorIntensityCommand ();
                commands[currentCommandCount]=ccic; 
                currentCommandCount++;
                hasColorCorrect=true;
            }
        }
        internal void CheckIntensityCommand()
        {
            if (!hasIntensity)
            {
                cic=new ChangeIntensityCommand ();
                commands[currentCommandCount]=cic; 
                currentCommandCount++;
                hasIntensity=true;
            }
        }
        internal void CheckSaturationCommand()
        {
            if (!hasSaturation)
            {
                csc=new ChangeSaturationCommand ();
                commands[currentCommandCount]=csc; 
                currentCommandCount++;
                hasSaturation=true;
            }
        }
        internal void CheckBrightnessCommand()
        {
            if (!hasBrightness)
            {
                cbc=new ChangeBrightnessCommand ();
                commands[currentCommandCount]=cbc; 
                currentCommandCount++;
                hasBrightness=true;
            }
        }
        internal void CheckContrastCommand()
        {
            if (!hasContrast)
            {
                ccc=new ChangeContrastCommand ();
                commands[currentCommandCount]=ccc; 
                currentCommandCount++;
                hasContrast=true;
            }
        }

        [XmlIgnore]
        public bool PreserveLuminance
        {
            // Reading this adds the colour command when it is absent, as do the other XmlIgnore
            // accessors below; the serialized state is the Commands array.
            get {CheckColorIntensityCommand(); return ccic.PreserveLuminance;}
            set {CheckColorIntensityCommand(); ccic.PreserveLuminance=value;}
        }
        public void ChangeRed(ChangeColorIntensityCommand.Tonality ton, int val)
        {
            
            CheckColorIntensityCommand();
            // Writes straight into the command's array by Tonality index, so
            // ChangeRed(Tonality.Shadows, 20) sets element 2; the value does not go through the
            // RedValues setter.
            ccic.RedValues[(int)ton]=val;
        }
        public int GetRed(ChangeColorIntensityCommand.Tonality ton)
        {
            CheckColorIntensityCommand();
            return ccic.RedValues[(int)ton];
        }
        public void ChangeGreen(ChangeColorIntensityCommand.Tonality ton, int val)
        {
            
            CheckColorIntensityCommand();
            ccic.GreenValues[(int)ton]=val;
        }
        public int GetGreen(ChangeColorIntensityCommand.Tonality ton)
        {
            CheckColorIntensityCommand();
            return ccic.GreenValues[(int)ton];
        }
        public void ChangeBlue(ChangeColorIntensityCommand.Tonality ton, int val)
        {
            
            CheckColorIntensityCommand();
            ccic.BlueValues[(int)ton]=val;
        }
        public int GetBlue(ChangeColorIntensityCommand.Tonality ton)
        {
            CheckColorIntensityCommand();
            return ccic.BlueValues[(int)ton];
        }
        [XmlIgnore]
        public int Intensity
        {
            get {CheckIntensityCommand(); return cic.Intensity;}
            set {CheckIntensityCommand(); cic.Intensity=value;}
        }
        [XmlIgnore]
        public int Saturation
        {
            get {CheckSaturationCommand(); return csc.Saturation;}
            set {CheckSaturationCommand(); csc.Saturation=value;}
        }
        [XmlIgnore]
        public int Contrast
        {
            get {CheckContrastCommand(); return ccc.Contrast;}
            set {CheckContrastCommand(); ccc.Contrast=value;}
        }
        [XmlIgnore]
        public int Brightness
        {
            get {CheckBrightnessCommand(); return cbc.Brightness;}
            set {CheckBrightnessCommand(); cbc.Brightness=value;}
        }

        /// <summary>
        /// Raised with a whole-number percentage after each command when at least one handler is
        /// attached.
        /// </summary>
        public event OnProgress Progress;
        /// <summary>
        /// Procesar pero ejecutar el cambio de muestreo
        /// </summary>
        /// <exception cref="NotSupportedException">Si la imagen no es 32bppArgb</exception>
        public void Process(Bitmap imagen)
        {

            // The raster below is told the memory holds 32-bit pixels, so other formats are
            // rejected before any bits are locked.
            if (imagen.PixelFormat != PixelFormat.Format32bppArgb)
            {
                throw new NotSupportedException("La operación requiere una imagen 32bppArgb");
            }


            Rectangle r=new Rectangle (new Point(0,0),imagen.Size);
            BitmapData d=null;

            try
            {

                // Locks the whole bitmap for read and write; GDI+ stores 32bppArgb pixels as blue,
                // green, red, alpha bytes, which is why the raster uses Bgr order.
                d = imagen.LockBits(r, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                // A negative stride means the rows run bottom-up in memory, so the perspective
                // switches to LeftBottom; the using block ends inside try, so the raster is
                // disposed before UnlockBits releases the memory it points at.
                using (RasterImage im = new RasterImage(RasterMemoryFlags.Conventional | RasterMemoryFlags.User, r.Width, r.Height, 32, RasterByteOrder.Bgr,

                    d.Stride >= 0 ? RasterViewPerspective.LeftTop : RasterViewPerspective.LeftBottom, null, null))
                {
                    // Points the raster at the locked bits instead of copying them; the size is
                    // the absolute stride times the height, e.g. 400 bytes by 50 rows gives 20000.
                    im.SetUserData(d.Scan0, Math.Abs(d.Stride) * d.Height);
                    //Se envía el procesamiento
                    Process(im);
                }
            }
            finally
            {
                // Unlocks even when processing throws; d stays null if LockBits failed, and then
                // nothing is unlocked.
                if (d != null)
                    imagen.UnlockBits(d);
            }

        }

        /// <summary>
        /// Process an Image
        /// </summary>
        /// <param name="im">Leadtools.IRasterImage</param>
        public void Process(IRasterImage im)
        {
            // Runs only the first currentCommandCount slots, in order, so the list relies on
            // non-null entries being packed at the front.
            for (int i = 0; i < currentCommandCount; i++)
            {
                commands[i].Process(im);

                if (Progress != null)
                {
                    // Integer percentage after command i+1: with three commands the handler sees
                    // 33, 66 and 100.
                    Progress((i + 1) * 100 / currentCommandCount);
                    // Lets the message loop run between commands so a progress display can repaint
                    // during the work.
                    Application.DoEvents();
                }
            }
        }

        public ImageCorrectionList Clone()
        {
            // Builds an independent copy: every non-null command is cloned into the same slot of a
            // new five-slot array, and assigning it through Commands resets the count and points
            // the cached references at the clones.
            ImageCorrectionList n = new ImageCorrectionList();
            n.imageTag = imageTag;
            n.hasBrightness = hasBrightness;
            n.hasColorCorrect = hasColorCorrect;
            n.hasContrast = hasContrast;
            n.hasIntensity = hasIntensity;
            n.hasSaturation = hasSaturation;
            BaseCommand[] commands = new BaseCommand[5]; int i = 0; 
            foreach (BaseCommand c in this.commands)
            {
                if (c != null) 
                    commands[i] = c.Clone();
                i++;
            }

            n.Commands = commands;
            return n;
        }
    }
}
