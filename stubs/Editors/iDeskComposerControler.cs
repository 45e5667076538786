// Stand-in for the composer design editor (a separate design program), compiled into the program:
// the shared editor window (iDeskEditorControler) over a Composition.
using System;
using fenvavik.ProductModel.Products;

namespace fenvavik.iDeskAlbum
{
    /// <summary>
    /// State a composer editor reports.
    /// </summary>
    public enum iDeskComposerState { Finished, Cancelled, Error }

    /// <summary>
    /// State of the composer editor.
    /// </summary>
    public class iDeskComposerStateEventArgs : EventArgs
    {
        public iDeskComposerState State;

        /// <summary>
        /// Makes the arguments of a state.
        /// </summary>
        public iDeskComposerStateEventArgs(iDeskComposerState state)
        {
            State = state;
        }
    }

    public delegate void iDeskComposerStateEventHandler(object sender, iDeskComposerStateEventArgs e);

    /// <summary>
    /// Folders of the composer editor.
    /// </summary>
    public class iDeskComposerAppearance : iDeskEditorAppearance
    {
    }

    /// <summary>
    /// Language of the composer editor.
    /// </summary>
    public class iDeskComposerLocalization : iDeskEditorLocalization
    {
    }

    /// <summary>
    /// The composer editor: designs a Composition of the catalog's pictures.
    /// </summary>
    public class iDeskComposerControler : iDeskEditorControler
    {
        private Composition m_oComposition;

        public event iDeskComposerStateEventHandler StateChanged;

        /// <summary>
        /// Makes the editor with its folders and language.
        /// </summary>
        public iDeskComposerControler(iDeskComposerAppearance appearance, iDeskComposerLocalization localization)
            : base(appearance, localization)
        {
        }

        public Composition Composition
        {
            get { return m_oComposition; }
            set { m_oComposition = value; }
        }

        protected override Product Product
        {
            get { return m_oComposition; }
        }

        /// <summary>
        /// Raises the state.
        /// </summary>
        protected override void RaiseState(int state)
        {
            if (StateChanged != null)
                StateChanged(this, new iDeskComposerStateEventArgs((iDeskComposerState)state));
        }
    }
}
