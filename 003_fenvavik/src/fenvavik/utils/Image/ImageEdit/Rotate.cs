namespace fenvavik.utils.Image.ImageEdit
{
    public class Rotate : EditCommand
    {
        private int gradosRotacion;


        /// <summary>
        /// grados is stored as given, with no range check.
        /// </summary>
        public Rotate(int grados)
        {
            gradosRotacion = grados;
            this.CommandType = ImageCommandType.ROTATE;
        }

        public int GradosRotacion
        {
            get { return gradosRotacion; }
            set { gradosRotacion = value; }
        }
    }

}
