namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Unico parametro es el indicador de la transformación
    /// </summary>
    public class GrayScale : EditCommand
    {
        /// <summary>
        /// Carries no parameters; the command type is the whole description.
        /// </summary>
        public GrayScale()
        {
            this.CommandType = EditCommand.ImageCommandType.GRAYSCALE;
        }

    }
}
