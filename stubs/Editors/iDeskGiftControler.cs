// Stand-in for the gift design editor (a separate design program), compiled into the program:
// the shared editor window (iDeskEditorControler) over a Gift.
using System;
using fenvavik.ProductModel.Products;

namespace fenvavik.iDeskAlbum
{
    /// <summary>
    /// State a gift editor reports.
    /// </summary>
    public enum iDeskGiftState { Finished, Cancelled, Error }

    /// <summary>
    /// State of the gift editor.
    /// </summary>
    public class iDeskGiftStateEventArgs : EventArgs
    {
        public iDeskGiftState State;

        /// <summary>
        /// Makes the arguments of a state.
        /// </summary>
        public iDeskGiftStateEventArgs(iDeskGiftState state)
        {
            State = state;
        }
    }

    public delegate void iDeskGiftStateEventHandler(object sender, iDeskGiftStateEventArgs e);

    /// <summary>
    /// Folders of the gift editor.
    /// </summary>
    public class iDeskGiftAppearance : iDeskEditorAppearance
    {
    }

    /// <summary>
    /// Language of the gift editor.
    /// </summary>
    public class iDeskGiftLocalization : iDeskEditorLocalization
    {
    }

    /// <summary>
    /// The gift editor: designs a Gift of the catalog's pictures.
    /// </summary>
    public class iDeskGiftControler : iDeskEditorControler
    {
        private Gift m_oGift;

        public event iDeskGiftStateEventHandler StateChanged;

        /// <summary>
        /// Makes the editor with its folders and language.
        /// </summary>
        public iDeskGiftControler(iDeskGiftAppearance appearance, iDeskGiftLocalization localization)
            : base(appearance, localization)
        {
        }

        public Gift Gift
        {
            get { return m_oGift; }
            set { m_oGift = value; }
        }

        protected override Product Product
        {
            get { return m_oGift; }
        }

        /// <summary>
        /// Raises the state.
        /// </summary>
        protected override void RaiseState(int state)
        {
            if (StateChanged != null)
                StateChanged(this, new iDeskGiftStateEventArgs((iDeskGiftState)state));
        }
    }
}
