/*
 * Shows the products in a tree with the chosen one's picture and text, and hands clicks and
 * selections to the host as events. The host fills the tree either under the three fixed root
 * nodes with setAlbumList, setCompositionList and setGiftList, or with setColecciones, which adds
 * one root per collection and files products under it by folder id. Each product or collection
 * node keeps its object in Tag, and the selection getters, the preview and setIdiomas all read
 * back through these tags. Nothing clears the tree, so every fill call appends.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;

namespace fenvavik.iDeskSelectProduct
{
	/// <summary>
	/// The product choice: a tree of albums, gifts and compositions (or of collections), the
	/// preview and description of the chosen product, and continue and back buttons.
	/// </summary>
	public class iDeskSelectProductControler : UserControl
	{
		public event EventHandler ClickButtonRight1;
		public event EventHandler ClickButtonRight2;
		public event EventHandler AfterSelectNode;

		private iDeskSelectProductLocalization m_oLocales;
		private TreeView m_oTree;
		private TreeNode m_oAlbumNode;
		private TreeNode m_oGiftNode;
		private TreeNode m_oCompositionNode;
		private PictureBox m_oPreview;
		private Label m_lblTree;
		private Label m_lblPreview;
		private Label m_lblDescription;
		private Label m_lblPending;
		private Label m_lblInfo;
		private Button m_btnRight1;
		private Button m_btnRight2;
		private bool m_bEnableContinue = true;

		/// <summary>
		/// The screen with its texts.
		/// </summary>
		public iDeskSelectProductControler(string imagesFolder, iDeskSelectProductLocalization localization, iDeskSelectProductAppearance appearance)
		{
			m_oTree = new TreeView();
			m_oTree.Name = "tree";
			m_oTree.Dock = DockStyle.Fill;
			m_oTree.HideSelection = false;
			m_oTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
			// Root nodes start with empty text and no Tag; Locales names them, and without a Tag
			// they are never recaptioned or returned as a selection.
			m_oAlbumNode = m_oTree.Nodes.Add("");
			m_oCompositionNode = m_oTree.Nodes.Add("");
			m_oGiftNode = m_oTree.Nodes.Add("");
			m_lblTree = NewLabel(DockStyle.Top);
			Panel oLeft = new Panel();
			oLeft.Dock = DockStyle.Left;
			oLeft.Width = 300;
			// The tree is added before its label because WinForms docks the last-added control
			// first, so the label takes the top and the tree fills the rest.
			oLeft.Controls.Add(m_oTree);
			oLeft.Controls.Add(m_lblTree);

			m_oPreview = new PictureBox();
			m_oPreview.Dock = DockStyle.Fill;
			m_oPreview.SizeMode = PictureBoxSizeMode.Zoom;
			m_lblPreview = NewLabel(DockStyle.Top);
			m_lblDescription = NewLabel(DockStyle.Bottom);
			m_lblPending = NewLabel(DockStyle.Bottom);
			m_lblPending.Visible = false;
			m_lblInfo = NewLabel(DockStyle.Bottom);

			FlowLayoutPanel oButtons = new FlowLayoutPanel();
			oButtons.FlowDirection = FlowDirection.RightToLeft;
			oButtons.Dock = DockStyle.Bottom;
			oButtons.Height = 40;
			m_btnRight1 = new Button();
			m_btnRight1.Name = "btnRight1";
			m_btnRight1.AutoSize = true;
			m_btnRight1.Click += new EventHandler(Right1_Click);
			m_btnRight2 = new Button();
			m_btnRight2.Name = "btnRight2";
			m_btnRight2.AutoSize = true;
			m_btnRight2.Click += new EventHandler(Right2_Click);
			oButtons.Controls.Add(m_btnRight1);
			oButtons.Controls.Add(m_btnRight2);

			// Same docking rule: the button bar, added last, takes the bottom edge first, then the
			// left panel and the bottom labels, and the preview, added first, fills what remains.
			Controls.Add(m_oPreview);
			Controls.Add(m_lblPreview);
			Controls.Add(m_lblDescription);
			Controls.Add(m_lblPending);
			Controls.Add(m_lblInfo);
			Controls.Add(oLeft);
			Controls.Add(oButtons);
			Locales = localization;
		}

		private Label NewLabel(DockStyle dock)
		{
			Label lbl = new Label();
			lbl.Dock = dock;
			lbl.Height = 24;
			return lbl;
		}

		public Control Control
		{
			get { return this; }
		}

		public iDeskSelectProductControler View
		{
			get { return this; }
		}

		public iDeskSelectProductLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				// Overwrites any caption set earlier through the LocaleTreeNode setters.
				m_oAlbumNode.Text = value.LocaleAlbumes;
				m_oCompositionNode.Text = value.LocaleCompositions;
				m_oGiftNode.Text = value.LocaleGifts;
				m_lblTree.Text = value.LocaleDirectoryTree;
				m_lblPreview.Text = value.LocaleProductPreview;
				m_lblPending.Text = value.LocaleTextPendingDownload;
				m_lblInfo.Text = String.Format("{0}: {1}    {2}", value.LocaleInfoPanelTitle, value.LocaleInfoPanelContent, value.LocaleFenvavikRights);
				m_btnRight1.Text = value.LocaleButtonRight1;
				m_btnRight2.Text = value.LocaleButtonRight2;
			}
		}

		public string LocaleTreeNodeAlbum
		{
			set { m_oAlbumNode.Text = value; }
		}

		public string LocaleTreeNodeComposition
		{
			set { m_oCompositionNode.Text = value; }
		}

		public string LocaleTreeNodeGift
		{
			set { m_oGiftNode.Text = value; }
		}

		/// <summary>
		/// Removes the albums node.
		/// </summary>
		public void removeAlbumNode()
		{
			// The field still holds the node, so a later setAlbumList adds albums to a node that
			// is no longer shown.
			m_oAlbumNode.Remove();
		}

		/// <summary>
		/// Removes the gifts node.
		/// </summary>
		public void removeGiftNode()
		{
			m_oGiftNode.Remove();
		}

		/// <summary>
		/// Removes the compositions node.
		/// </summary>
		public void removeCompositionNode()
		{
			m_oCompositionNode.Remove();
		}

		/// <summary>
		/// Lists the albums under their node; the collection is not shown.
		/// </summary>
		public void setAlbumList(FolderStruct folder, Album[] albums)
		{
			// -1 turns off the folder filter, so every album is added; the folder argument is not
			// read.
			AddProducts(m_oAlbumNode, albums, -1);
		}

		/// <summary>
		/// Lists the gifts under their node.
		/// </summary>
		public void setGiftList(Gift[] gifts)
		{
			AddProducts(m_oGiftNode, gifts, -1);
		}

		/// <summary>
		/// Lists the compositions under their node.
		/// </summary>
		public void setCompositionList(Composition[] compositions)
		{
			AddProducts(m_oCompositionNode, compositions, -1);
		}

		/// <summary>
		/// Opens every node.
		/// </summary>
		public void ExpandAll()
		{
			m_oTree.ExpandAll();
		}

		/// <summary>
		/// Shows a node for each collection with its albums, compositions and gifts.
		/// </summary>
		public void setColecciones(FolderStruct[] folders, Album[] albums, Composition[] compositions, Gift[] gifts)
		{
			// Collection roots go after whatever fixed roots remain, one per folder in array
			// order.
			foreach (FolderStruct oFolder in folders)
			{
				TreeNode oNode = m_oTree.Nodes.Add(Caption(oFolder.FolderName, oFolder.LangsHash, oFolder.LangCode));
				oNode.Tag = oFolder;
				// Only products whose IdFolder equals the folder's id go under it, so products of
				// no listed folder are not shown, and a folder whose id is -1 takes every product.
				// For folders 3 and 7, an album with IdFolder 7 lands under the second.
				AddProducts(oNode, albums, oFolder.IdFolder);
				AddProducts(oNode, compositions, oFolder.IdFolder);
				AddProducts(oNode, gifts, oFolder.IdFolder);
			}
			m_oTree.ExpandAll();
		}

		/// <summary>
		/// Captions the collections and products in the given language code (upper case).
		/// </summary>
		public void setIdiomas(string langCode, FolderStruct[] folders, Album[] albums, Composition[] compositions, Gift[] gifts)
		{
			// Null arrays are skipped; album, composition and gift entries are Products, and the
			// folder entries are taken as collections.
			foreach (IList oList in new IList[] { folders, albums, compositions, gifts })
			{
				if (oList == null)
					continue;
				foreach (object o in oList)
				{
					if (o is Product)
						((Product)o).LangCode = langCode;
					else
						((FolderStruct)o).LangCode = langCode;
				}
			}
			// Recaption reads each node's own tagged object, so the new code shows only on nodes
			// built from the instances updated here; ShowSelected then redoes the description.
			Recaption(m_oTree.Nodes);
			ShowSelected();
		}

		private void Recaption(TreeNodeCollection nodes)
		{
			foreach (TreeNode oNode in nodes)
			{
				if (oNode.Tag is Product)
					oNode.Text = Caption(((Product)oNode.Tag).ProductName, ((Product)oNode.Tag).LangsHash, ((Product)oNode.Tag).LangCode);
				else if (oNode.Tag is FolderStruct)
					oNode.Text = Caption(((FolderStruct)oNode.Tag).FolderName, ((FolderStruct)oNode.Tag).LangsHash, ((FolderStruct)oNode.Tag).LangCode);
				// Recurses so products under collection nodes are recaptioned too.
				Recaption(oNode.Nodes);
			}
		}

		private void AddProducts(TreeNode parent, Product[] products, int idFolder)
		{
			if (products == null)
				return;
			foreach (Product oProduct in products)
			{
				if (idFolder != -1 && oProduct.IdFolder != idFolder)
					continue;
				TreeNode oNode = parent.Nodes.Add(Caption(oProduct.ProductName, oProduct.LangsHash, oProduct.LangCode));
				oNode.Tag = oProduct;
			}
		}

		/// <summary>
		/// The name in the language, else the name given.
		/// </summary>
		private static string Caption(string name, Hashtable langs, string langCode)
		{
			// Hashtable keys compare case-sensitively: with an entry under "ES", code "ES" gives
			// its Name but "es" falls back to name. The null check is needed because a Hashtable
			// throws on a null key.
			if (langs != null && langCode != null && langs[langCode] != null)
				return ((ObjectLangCode)langs[langCode]).Name;
			return name;
		}

		public Album Album
		{
			// Null when nothing is selected, when a root or collection node is selected, or when
			// the product is of another kind.
			get { return Selected as Album; }
		}

		public Gift Gift
		{
			get { return Selected as Gift; }
		}

		public Composition Composition
		{
			get { return Selected as Composition; }
		}

		private object Selected
		{
			get { return m_oTree.SelectedNode == null ? null : m_oTree.SelectedNode.Tag; }
		}

		public bool EnableContinue
		{
			get { return m_bEnableContinue; }
			set
			{
				m_bEnableContinue = value;
				m_btnRight1.Enabled = value;
			}
		}

		public bool EnableGoBack
		{
			set { m_btnRight2.Enabled = value; }
		}

		public bool EnableSelect
		{
			set { m_oTree.Enabled = value; }
		}

		public bool VisibleDownloadTemplateMessage
		{
			set { m_lblPending.Visible = value; }
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The preview is refreshed before AfterSelectNode, so handlers see the new product
			// already shown.
			ShowSelected();
			if (AfterSelectNode != null)
				AfterSelectNode(this, e);
		}

		private void ShowSelected()
		{
			Product oProduct = Selected as Product;
			// Cleared first so a root or collection selection leaves the preview and description
			// empty.
			m_oPreview.Image = null;
			m_lblDescription.Text = "";
			if (oProduct == null)
				return;
			string sDescription = oProduct.ProductDescription;
			// Same lookup as Caption: the language's Description if there is one, else
			// ProductDescription.
			if (oProduct.LangsHash != null && oProduct.LangCode != null && oProduct.LangsHash[oProduct.LangCode] != null)
				sDescription = ((ObjectLangCode)oProduct.LangsHash[oProduct.LangCode]).Description;
			m_lblDescription.Text = sDescription;
			if (oProduct.PathMiniatura != null && File.Exists(oProduct.PathMiniatura))
			{
				// The image is copied into a new Bitmap because one made by FromStream needs its
				// stream kept open; the copy lets both using blocks close the file at once.
				using (FileStream oStream = File.OpenRead(oProduct.PathMiniatura))
				using (Image oImage = Image.FromStream(oStream))
					m_oPreview.Image = new Bitmap(oImage);
			}
		}

		private void Right1_Click(object sender, EventArgs e)
		{
			if (ClickButtonRight1 != null)
				ClickButtonRight1(this, e);
		}

		private void Right2_Click(object sender, EventArgs e)
		{
			if (ClickButtonRight2 != null)
				ClickButtonRight2(this, e);
		}
	}
}
