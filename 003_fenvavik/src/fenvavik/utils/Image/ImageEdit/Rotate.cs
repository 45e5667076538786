namespace fenvavik.utils.Image.ImageEdit
{
    public class Rotate : EditCommand
    {
        private int gradosRotacion;


        /// <summary>
        /// g is stored as given, with no range check.
        /// </summary>
        public Rotate(int g)
        {
            gradosRotacion = g;
            this.CommandType = ImageCommandType.ROTATE;
        }

        public int GradosRotacion
        {
            get { return gradosRotacion; }
            set { gradosRotacion = value; }
        }
    }

}
