/*
 * Abstract root of the editing commands: each subclass records its CommandType, overrides Process
 * to change an IRasterImage through the shared ImProc processor, and supplies Clone.
 */
using System;
using System.Windows.Forms;
using Leadtools;
using System.Xml.Serialization;

namespace fenvavik.utils.Image.Editing
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read these subclasses wherever a BaseCommand is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(ChangeColorIntensityCommand))]
    [XmlInclude(typeof(ChangeContrastCommand))]
    [XmlInclude(typeof(ChangeBrightnessCommand))]
    [XmlInclude(typeof(ChangeIntensityCommand))]
    [XmlInclude(typeof(ChangeSaturationCommand))]
    [Serializable]
    public abstract class BaseCommand : ICommand
    {
        private static ImageProcessing imProc;

        private CommandType commandtype;

        public static ImageProcessing ImProc
        {
            // A value set through ImProc is returned on every later read; until one is set, each
            // read builds a new ImageProcessing from the executable path.
            get
            {
                if (imProc != null)
                    return imProc;
                else
                    return new ImageProcessing(Application.ExecutablePath);

            }
            set
            {
                imProc = value;
            }
        }
        public CommandType CommandType
        {
            get { return commandtype; }
        }
        public BaseCommand()
        {
            commandtype=CommandType.None;
        }
        public BaseCommand (CommandType type)
        {
            this.commandtype=type;
        }
        public virtual void Process(IRasterImage im)
        {

        }
        public abstract BaseCommand Clone();
    }

}
