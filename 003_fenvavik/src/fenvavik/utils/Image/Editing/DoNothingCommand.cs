/*
 * Command of type None whose Process leaves the image untouched; having no state, Clone just
 * returns a new instance.
 */
using Leadtools;

namespace fenvavik.utils.Image.Editing
{
    public class DoNothingCommand : BaseCommand
    {
        public DoNothingCommand() : base(CommandType.None)
        {
        }

        public override void Process(IRasterImage im)
        {
        }

        public override BaseCommand Clone()
        {
            return new DoNothingCommand();
        }
    }
}
