/*
 * Stores one integer contrast value tagged HISTOGRAMCONTRAST; the constructor sets both, and Value
 * reads or replaces the number.
 */
namespace fenvavik.utils.Image.ImageEdit
{
    public class HistogramContrast : EditCommand
    {
        private int val;


        public HistogramContrast(int val)
        {
            this.CommandType = ImageCommandType.HISTOGRAMCONTRAST;
            this.val = val;

        }

        public int Value
        {
            get { return val; }
            set { val = value; }
        }
    }
}
