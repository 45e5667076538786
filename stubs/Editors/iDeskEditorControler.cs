// Stand-in for the album, gift and composer design editors (separate design programs), compiled
// into the program: a plain window over the project (product, pictures of the catalog, price list)
// with Finish and Cancel. Finish puts the product's job and its frames into the order at its price.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
using fenvavik.OrderModel;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;

namespace fenvavik.iDeskAlbum
{
    /// <summary>
    /// Folders the editors work with.
    /// </summary>
    public class iDeskEditorAppearance
    {
        public string CodecsFolder = "";
        public string MaterialFolder = "";
        public string LogFolder = "";
    }

    /// <summary>
    /// Language of the editors.
    /// </summary>
    public class iDeskEditorLocalization
    {
        public string LanguageFolder = "";
        public string LanguageCode = "";
    }

    /// <summary>
    /// What the three editors share: the project they are given, the window and the job it makes.
    /// </summary>
    public abstract class iDeskEditorControler
    {
        private static ArrayList m_aOpenWindows = new ArrayList();

        protected iDeskEditorAppearance m_oAppearance;
        protected iDeskEditorLocalization m_oLocalization;
        private string m_sWorkPath = "";
        private Order m_oOrder;
        private InfoPicture[] m_aCatalog = new InfoPicture[0];
        private Price[] m_aPriceList;
        private bool m_bCript;
        private string m_sCryptWord = "";
        private bool m_bAdvancedColor;
        private string m_sApplicationName = "";
        private Form m_oWindow;
        private bool m_bFinished;

        /// <summary>
        /// Keeps the folders and the language.
        /// </summary>
        protected iDeskEditorControler(iDeskEditorAppearance appearance, iDeskEditorLocalization localization)
        {
            m_oAppearance = appearance;
            m_oLocalization = localization;
        }

        public string WorkPath
        {
            get { return m_sWorkPath; }
            set { m_sWorkPath = value; }
        }

        public Order Order
        {
            get { return m_oOrder; }
            set { m_oOrder = value; }
        }

        public InfoPicture[] Catalog
        {
            get { return m_aCatalog; }
            set { m_aCatalog = value == null ? new InfoPicture[0] : value; }
        }

        public Price[] PriceList
        {
            get { return m_aPriceList; }
            set { m_aPriceList = value; }
        }

        public bool Cript
        {
            get { return m_bCript; }
            set { m_bCript = value; }
        }

        public string CryptWord
        {
            get { return m_sCryptWord; }
            set { m_sCryptWord = value; }
        }

        public bool AdvancedColor
        {
            get { return m_bAdvancedColor; }
            set { m_bAdvancedColor = value; }
        }

        /// <summary>
        /// Changes the language of the editor.
        /// </summary>
        public void SetLanguageCode(string code)
        {
            m_oLocalization.LanguageCode = code;
        }

        /// <summary>
        /// Name shown in the editor's title.
        /// </summary>
        public void SetApplicationName(string name)
        {
            m_sApplicationName = name;
        }

        protected abstract Product Product { get; }

        /// <summary>
        /// Raises the state Finished, Cancelled (state 1) or Error (state 2).
        /// </summary>
        protected abstract void RaiseState(int state);

        /// <summary>
        /// Adds the editor's own buttons to the window.
        /// </summary>
        protected virtual void AddButtons(Control panel)
        {
        }

        /// <summary>
        /// Opens the editor window over the project and returns; the window ends in Finish or Cancel.
        /// </summary>
        public virtual void run()
        {
            m_bFinished = false;
            MakeScreenPictures();
            m_oWindow = new Form();
            m_oWindow.Text = String.Format("{0} - {1}", m_sApplicationName, Product == null ? "" : Product.ProductName);
            m_oWindow.Size = new Size(800, 600);
            m_oWindow.StartPosition = FormStartPosition.CenterScreen;

            Label oInfo = new Label();
            oInfo.Dock = DockStyle.Top;
            oInfo.Height = 60;
            oInfo.Text = String.Format("{0}\n{1} x {2} mm, {3} pictures, price {4}", Product == null ? "" : Product.ProductName,
                Product == null ? 0 : Product.Width, Product == null ? 0 : Product.Height, m_aCatalog.Length, GetPrice(1));

            FlowLayoutPanel oPictures = new FlowLayoutPanel();
            oPictures.Dock = DockStyle.Fill;
            oPictures.AutoScroll = true;
            foreach (InfoPicture oInfoPicture in m_aCatalog)
            {
                PictureBox oBox = new PictureBox();
                oBox.Size = new Size(128, 128);
                oBox.SizeMode = PictureBoxSizeMode.Zoom;
                oBox.Image = LoadImage(File.Exists(Local(oInfoPicture.Stamp)) ? oInfoPicture.Stamp : oInfoPicture.Original);
                oPictures.Controls.Add(oBox);
            }

            FlowLayoutPanel oButtons = new FlowLayoutPanel();
            oButtons.Dock = DockStyle.Bottom;
            oButtons.Height = 40;
            oButtons.FlowDirection = FlowDirection.RightToLeft;
            Button oCancel = new Button();
            oCancel.Name = "Cancel";
            oCancel.Text = "Cancel";
            oCancel.Click += new EventHandler(Cancel_Click);
            Button oFinish = new Button();
            oFinish.Name = "Finish";
            oFinish.Text = "Finish";
            oFinish.Click += new EventHandler(Finish_Click);
            oButtons.Controls.Add(oCancel);
            oButtons.Controls.Add(oFinish);
            AddButtons(oButtons);

            m_oWindow.Controls.Add(oPictures);
            m_oWindow.Controls.Add(oInfo);
            m_oWindow.Controls.Add(oButtons);
            m_oWindow.FormClosed += new FormClosedEventHandler(Window_FormClosed);
            m_aOpenWindows.Add(m_oWindow);
            m_oWindow.Show();
        }

        /// <summary>
        /// Closes every editor window still open.
        /// </summary>
        internal static void CloseAll()
        {
            foreach (Form oWindow in (ArrayList)m_aOpenWindows.Clone())
            {
                oWindow.Close();
            }
        }

        private void Finish_Click(object sender, EventArgs e)
        {
            m_bFinished = true;
            m_oWindow.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            m_oWindow.Close();
        }

        private void Window_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_aOpenWindows.Remove(sender);
            foreach (Control oControl in ((Form)sender).Controls)
            {
                foreach (Control oBox in oControl.Controls)
                {
                    Image oImage = oBox is PictureBox ? ((PictureBox)oBox).Image : null;
                    if (oImage != null)
                    {
                        ((PictureBox)oBox).Image = null;
                        oImage.Dispose();
                    }
                }
            }
            if (!m_bFinished)
            {
                RaiseState(1);
                return;
            }
            try
            {
                AddJob();
            }
            catch
            {
                RaiseState(2);
                return;
            }
            RaiseState(0);
        }

        /// <summary>
        /// Adds one job of the product with a frame for each picture; the pictures are copied into
        /// the order's folder under the frames' names.
        /// </summary>
        private void AddJob()
        {
            ArrayList aJobs = new ArrayList(m_oOrder.JobList == null ? new Job[0] : m_oOrder.JobList);
            ArrayList aFrames = new ArrayList(m_oOrder.FrameList == null ? new Frame[0] : m_oOrder.FrameList);
            Job oJob = new Job();
            oJob.JobID = aJobs.Count + 1;
            oJob.OrderID = m_oOrder.OrderID;
            oJob.LocalProductCode = Product.CodigoProducto;
            oJob.ProductName = Product.ProductName;
            oJob.PrintsRequested = 1;
            oJob.PrintWidth = Product.Width;
            oJob.PrintHeight = Product.Height;
            oJob.UnitPrice = GetPrice(oJob.PrintsRequested);
            oJob.JobPrice = oJob.UnitPrice * oJob.PrintsRequested;
            oJob.FramesJobList = new FramesJob[m_aCatalog.Length];
            for (int i = 0; i < m_aCatalog.Length; i++)
            {
                Frame oFrame = new Frame();
                oFrame.FrameID = aFrames.Count + 1;
                oFrame.OrderID = m_oOrder.OrderID;
                oFrame.ImageID = String.Format("job{0:D3}_{1}", oJob.JobID, Path.GetFileName(m_aCatalog[i].Original));
                if (Directory.Exists(Local(m_oOrder.IOFPath)))
                    File.Copy(Local(m_aCatalog[i].Original), Path.Combine(Local(m_oOrder.IOFPath), oFrame.ImageID), true);
                aFrames.Add(oFrame);
                oJob.FramesJobList[i] = new FramesJob();
                oJob.FramesJobList[i].FrameInternalID = oFrame.FrameID;
                oJob.FramesJobList[i].Copies = 1;
            }
            aJobs.Add(oJob);
            m_oOrder.JobList = (Job[])aJobs.ToArray(typeof(Job));
            m_oOrder.FrameList = (Frame[])aFrames.ToArray(typeof(Frame));
            m_oOrder.NumberOfJobs = m_oOrder.JobList.Length;
            m_oOrder.OrderPriceAmount += oJob.JobPrice;
        }

        /// <summary>
        /// Price of the tier that holds the number of copies, 0 without one.
        /// </summary>
        private double GetPrice(int copies)
        {
            if (m_aPriceList != null)
            {
                foreach (Price oPrice in m_aPriceList)
                {
                    if (oPrice != null && oPrice.PriceFrom <= copies && copies <= oPrice.PriceTo)
                        return oPrice.PriceNumericalValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes the screen picture (a JPEG of at most 1024 pixels a side) of each catalog entry
        /// that has none yet.
        /// </summary>
        private void MakeScreenPictures()
        {
            foreach (InfoPicture oInfoPicture in m_aCatalog)
            {
                if (String.IsNullOrEmpty(oInfoPicture.Screen) || File.Exists(Local(oInfoPicture.Screen)) || !File.Exists(Local(oInfoPicture.Original)))
                    continue;
                using (Image oImage = LoadImage(oInfoPicture.Original))
                {
                    double dScale = Math.Min(1.0, 1024.0 / Math.Max(oImage.Width, oImage.Height));
                    using (Bitmap oScreen = new Bitmap(oImage, Math.Max(1, (int)(oImage.Width * dScale)), Math.Max(1, (int)(oImage.Height * dScale))))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Local(oInfoPicture.Screen)));
                        oScreen.Save(Local(oInfoPicture.Screen), ImageFormat.Jpeg);
                    }
                }
            }
        }

        /// <summary>
        /// The path with the separators of this system (the program writes backslashes).
        /// </summary>
        protected static string Local(string path)
        {
            return path == null ? "" : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Loads a picture without keeping its file open; null when it can't be read.
        /// </summary>
        protected static Image LoadImage(string path)
        {
            try
            {
                using (FileStream oStream = File.OpenRead(Local(path)))
                using (Image oImage = Image.FromStream(oStream))
                    return new Bitmap(oImage);
            }
            catch
            {
                return null;
            }
        }
    }
}
