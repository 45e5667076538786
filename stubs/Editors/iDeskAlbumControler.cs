// Stand-in for the album design editor (a separate design program), compiled into the program:
// the shared editor window (iDeskEditorControler) with a Save button that keeps the project in
// SavePath (pictures and catalog.xml) and raises SaveStarteded, so it is listed among the saved ones.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
using fenvavik.ProductModel.Products;
using fenvavik.utils;

namespace fenvavik.iDeskAlbum
{
    /// <summary>
    /// State an album editor reports.
    /// </summary>
    public enum iDeskAlbumState { Finished, Cancelled, Error, SaveStarteded }

    /// <summary>
    /// State of the album editor.
    /// </summary>
    public class iDeskAlbumStateEventArgs : EventArgs
    {
        public iDeskAlbumState State;

        /// <summary>
        /// Makes the arguments of a state.
        /// </summary>
        public iDeskAlbumStateEventArgs(iDeskAlbumState state)
        {
            State = state;
        }
    }

    public delegate void iDeskAlbumStateEventHandler(object sender, iDeskAlbumStateEventArgs e);

    /// <summary>
    /// Folders of the album editor.
    /// </summary>
    public class iDeskAlbumAppearance : iDeskEditorAppearance
    {
    }

    /// <summary>
    /// Language of the album editor.
    /// </summary>
    public class iDeskAlbumLocalization : iDeskEditorLocalization
    {
    }

    /// <summary>
    /// The album editor: designs an album of the catalog's pictures.
    /// </summary>
    public class iDeskAlbumControler : iDeskEditorControler
    {
        private Album m_oAlbum;
        private string m_sLoadPath = "";
        private string m_sSavePath = "";
        private bool m_bEnableAutoSave;

        public event iDeskAlbumStateEventHandler StateChanged;

        /// <summary>
        /// Makes the editor with its folders and language.
        /// </summary>
        public iDeskAlbumControler(iDeskAlbumAppearance appearance, iDeskAlbumLocalization localization)
            : base(appearance, localization)
        {
        }

        public Album Album
        {
            get { return m_oAlbum; }
            set { m_oAlbum = value; }
        }

        public string LoadPath
        {
            get { return m_sLoadPath; }
            set { m_sLoadPath = value; }
        }

        public string SavePath
        {
            get { return m_sSavePath; }
            set { m_sSavePath = value; }
        }

        public bool EnableAutoSave
        {
            get { return m_bEnableAutoSave; }
            set { m_bEnableAutoSave = value; }
        }

        /// <summary>
        /// Opens the editor; a saved project's pictures come before the new ones.
        /// </summary>
        public override void run()
        {
            string sCatalog = Path.Combine(Local(m_sLoadPath), "catalog.xml");
            if (m_sLoadPath != null && m_sLoadPath != "" && File.Exists(sCatalog))
            {
                InfoPictureList oSaved = (InfoPictureList)ConfigManager.Load(sCatalog, typeof(InfoPictureList));
                ArrayList aPictures = new ArrayList(oSaved.Items == null ? new InfoPicture[0] : oSaved.Items);
                aPictures.AddRange(Catalog);
                Catalog = (InfoPicture[])aPictures.ToArray(typeof(InfoPicture));
            }
            base.run();
            if (m_bEnableAutoSave)
                Save();
        }

        protected override Product Product
        {
            get { return m_oAlbum; }
        }

        /// <summary>
        /// Raises the state.
        /// </summary>
        protected override void RaiseState(int state)
        {
            Raise((iDeskAlbumState)state);
        }

        /// <summary>
        /// Adds the Save button.
        /// </summary>
        protected override void AddButtons(Control panel)
        {
            Button oSave = new Button();
            oSave.Name = "Save";
            oSave.Text = "Save";
            oSave.Click += new EventHandler(Save_Click);
            panel.Controls.Add(oSave);
        }

        private void Save_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Copies the pictures into SavePath's ORIGINAL, SCREEN and STAMP folders, writes their
        /// catalog.xml there and raises SaveStarteded.
        /// </summary>
        private void Save()
        {
            string sSave = Local(m_sSavePath);
            InfoPicture[] aPictures = Catalog;
            for (int i = 0; i < aPictures.Length; i++)
            {
                aPictures[i].Original = CopyInto(aPictures[i].Original, sSave, "ORIGINAL");
                aPictures[i].Screen = CopyInto(aPictures[i].Screen, sSave, "SCREEN");
                aPictures[i].Stamp = CopyInto(aPictures[i].Stamp, sSave, "STAMP");
            }
            InfoPictureList oList = new InfoPictureList();
            oList.Items = aPictures;
            ConfigManager.Save(Path.Combine(sSave, "catalog.xml"), oList);
            Raise(iDeskAlbumState.SaveStarteded);
        }

        private static string CopyInto(string file, string folder, string kind)
        {
            string sDest = Path.Combine(Path.Combine(folder, kind), Path.GetFileName(Local(file)));
            if (File.Exists(Local(file)) && Path.GetFullPath(Local(file)) != Path.GetFullPath(sDest))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sDest));
                File.Copy(Local(file), sDest, true);
            }
            return sDest;
        }

        private void Raise(iDeskAlbumState state)
        {
            if (StateChanged != null)
                StateChanged(this, new iDeskAlbumStateEventArgs(state));
        }
    }
}
