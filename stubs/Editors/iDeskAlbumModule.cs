// Stand-in for the global set-up of the design editors (a separate design program), compiled into
// the program: nothing to prepare; Terminate closes the editor windows still open.
namespace fenvavik.iDeskAlbum
{
    /// <summary>
    /// Start and end of the design editors.
    /// </summary>
    public static class iDeskAlbumModule
    {
        /// <summary>
        /// Prepares the editors.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Closes the editor windows still open.
        /// </summary>
        public static void Terminate()
        {
            iDeskEditorControler.CloseAll();
        }
    }
}
