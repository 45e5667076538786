/*
 * Declares the editing command contract: a progress callback taking an int, an enum naming command
 * kinds, and an interface whose Process method edits an IRasterImage.
 */
using Leadtools;
using System.Drawing;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;

namespace fenvavik.utils.Image.Editing
{
    public delegate void OnProgress(int value);

    public enum CommandType
    {
        None,
        ChangeColorIntensityCommand,
        RotateCommand,
        ChangeBrightness,
        ChangeSaturation,
        ChangeContrast,
        ChangeIntensity
    }

    public interface ICommand
    {
        void Process(IRasterImage im);
    }
}
