/*
 * Parameter-free command whose only content is its SEPIA tag.
 */
namespace fenvavik.utils.Image.ImageEdit
{
    public class Sepia : EditCommand
    {
        public Sepia()
        {
            this.CommandType = EditCommand.ImageCommandType.SEPIA;
        }
    }
}
