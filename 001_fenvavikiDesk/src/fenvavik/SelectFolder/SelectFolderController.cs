/*
 * A folder-picking screen for pictures: a lazily filled tree of folders (start folder, desktop,
 * documents, then the ready drives under one node), a thumbnail view of the chosen folder's files
 * with the allowed extensions, and a list of chosen pictures that lasts across folders. Choosing a
 * tree node calls ShowFolder, which first runs Keep to fold the shown view's ticks into
 * m_alSelected and m_htThumbs, then loads the new folder and re-ticks the pictures already chosen.
 * GetSelectedPathsAndBitmaps runs Keep too, so it sees the latest ticks. Locales must be set
 * before RefressTree, because the tree captions come from it; the constructor sets it last, and
 * setting InitialPath then builds the tree.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using fenvavik.utils;
using fenvavik.utils.Image;

namespace fenvavik.SelectFolder
{
	/// <summary>
	/// The picture folder screen: a tree of folders (the start folder, desktop, documents and the
	/// drives), the thumbnails of the pictures of the folder chosen, and the pictures chosen, kept
	/// while the customer moves between folders.
	/// </summary>
	public class SelectFolderController : UserControl
	{
		public event EventHandler OnRight1Click;
		public event EventHandler OnRight2Click;

		private SelectFolderLocalization m_oLocales;
		private string[] m_aExtensions;
		private TreeView m_oTree;
		/// <summary>
		/// Parent of the drive nodes; it is set by RefressTree, so CheckForNewUnits can only run
		/// after that.
		/// </summary>
		private TreeNode m_oMyPC;
		private SelectPicturesViewControl m_oPictures;
		private Label m_lblTree;
		private Label m_lblPictures;
		private Label m_lblInfo;
		private Button m_btnLeft1;
		private Button m_btnLeft2;
		private Button m_btnLeft3;
		private Button m_btnRight1;
		private Button m_btnRight2;
		private string m_sInitialPath = "";
		/// <summary>
		/// Folder now in the thumbnail view; it stays empty until ShowFolder first runs.
		/// </summary>
		private string m_sFolder = "";
		/// <summary>
		/// Full paths chosen in any folder, in the order they were first ticked; Keep and ClearAll
		/// keep it in step with m_htThumbs.
		/// </summary>
		private ArrayList m_alSelected = new ArrayList();
		private Hashtable m_htThumbs = new Hashtable();

		/// <summary>
		/// The screen, listing the files of the extensions given (lower case, without the dot).
		/// </summary>
		public SelectFolderController(string imagesFolder, ImageProcessing imgProc, SelectFolderLocalization localization, SelectFolderAppearance appearance, SelectPicturesSelectionMode mode, string[] extensions)
		{
			m_aExtensions = extensions;
			m_oTree = new TreeView();
			m_oTree.Dock = DockStyle.Fill;
			m_oTree.HideSelection = false;
			m_oTree.BeforeExpand += new TreeViewCancelEventHandler(Tree_BeforeExpand);
			m_oTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
			m_lblTree = NewLabel(DockStyle.Top);
			Panel oLeft = new Panel();
			oLeft.Dock = DockStyle.Left;
			oLeft.Width = 280;
			// Docking runs from the last added control to the first, so the label takes the top
			// strip and the tree fills the space below it.
			oLeft.Controls.Add(m_oTree);
			oLeft.Controls.Add(m_lblTree);

			m_oPictures = new SelectPicturesViewControl();
			m_oPictures.Name = "pictures";
			m_oPictures.Dock = DockStyle.Fill;
			m_oPictures.ImProc = imgProc;
			m_oPictures.SelectionMode = mode;
			m_lblPictures = NewLabel(DockStyle.Top);
			m_lblInfo = NewLabel(DockStyle.Bottom);

			FlowLayoutPanel oButtons = new FlowLayoutPanel();
			oButtons.Dock = DockStyle.Bottom;
			oButtons.Height = 40;
			m_btnLeft1 = NewButton(oButtons, new EventHandler(Left1_Click));
			m_btnLeft2 = NewButton(oButtons, new EventHandler(Left2_Click));
			m_btnLeft3 = NewButton(oButtons, new EventHandler(ClearAll));
			// Right2 is added before Right1, so Right1 ends up last in the left-to-right flow.
			m_btnRight2 = NewButton(oButtons, new EventHandler(Right2_Click));
			m_btnRight1 = NewButton(oButtons, new EventHandler(Right1_Click));

			// The buttons dock first across the full bottom, then the tree panel on the left, then
			// the two labels; the Fill view, added first, takes what is left.
			Controls.Add(m_oPictures);
			Controls.Add(m_lblPictures);
			Controls.Add(m_lblInfo);
			Controls.Add(oLeft);
			Controls.Add(oButtons);
			// Must come after every label and button exists, because the setter writes all their
			// texts.
			Locales = localization;
		}

		private Label NewLabel(DockStyle dock)
		{
			Label lbl = new Label();
			lbl.Dock = dock;
			lbl.Height = 24;
			return lbl;
		}

		private Button NewButton(Control parent, EventHandler click)
		{
			Button btn = new Button();
			btn.AutoSize = true;
			btn.Click += click;
			parent.Controls.Add(btn);
			return btn;
		}

		public Control Control
		{
			get { return this; }
		}

		public SelectFolderLocalization Locales
		{
			get { return m_oLocales; }
			set
			{
				m_oLocales = value;
				m_lblTree.Text = value.LocaleDirectoryTree;
				m_lblPictures.Text = value.LocalePanelCurrentImagesTitle;
				m_lblInfo.Text = String.Format("{0}: {1}    {2}", value.LocaleInfoPanelTitle, value.LocaleInfoPanelContent, value.LocaleFenvavikRights);
				m_btnLeft1.Text = value.LocaleButtonLeft1;
				m_btnLeft2.Text = value.LocaleButtonLeft2;
				m_btnLeft3.Text = value.LocaleButtonLeft3;
				m_btnRight1.Text = value.LocaleButtonRight1;
				m_btnRight2.Text = value.LocaleButtonRight2;
				m_oPictures.LocaleCargando = value.LocaleCargando;
			}
		}

		public string InitialPath
		{
			set
			{
				m_sInitialPath = value;
				RefressTree();
				ShowFolder(value);
			}
		}

		public string LastSelectedPath
		{
			get { return m_sFolder; }
		}

		public bool EnableContinue
		{
			set { m_btnRight1.Enabled = value; }
		}

		/// <summary>
		/// Fills the tree again with the captions of Locales.
		/// </summary>
		public void RefressTree()
		{
			m_oTree.Nodes.Clear();
			// Trailing separators are trimmed so that "C:\Fotos\" gives the caption "Fotos".
			AddFolder(m_oTree.Nodes, m_sInitialPath, Path.GetFileName(m_sInitialPath.TrimEnd('\\', '/')));
			AddFolder(m_oTree.Nodes, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), m_oLocales.LocaleDesktop);
			AddFolder(m_oTree.Nodes, Environment.GetFolderPath(Environment.SpecialFolder.Personal), m_oLocales.LocaleMyDocuments);
			// This node has no Tag, so selecting it shows nothing and BeforeExpand leaves its
			// drive children alone.
			m_oMyPC = m_oTree.Nodes.Add(m_oLocales.LocaleMyPC);
			CheckForNewUnits();
		}

		/// <summary>
		/// Lists again the drives under "my PC", after a device came or went.
		/// </summary>
		public void CheckForNewUnits()
		{
			m_oMyPC.Nodes.Clear();
			foreach (DriveInfo oDrive in DriveInfo.GetDrives())
			{
				// Unready drives, such as an empty card reader, are skipped. Network and other
				// drive types are not listed.
				if (oDrive.IsReady && (oDrive.DriveType == DriveType.Fixed || oDrive.DriveType == DriveType.Removable || oDrive.DriveType == DriveType.CDRom))
					AddFolder(m_oMyPC.Nodes, oDrive.RootDirectory.FullName, oDrive.Name);
			}
		}

		private void AddFolder(TreeNodeCollection nodes, string path, string caption)
		{
			// A special folder that does not exist gets no node.
			if (path == null || !Directory.Exists(path))
				return;
			TreeNode oNode = nodes.Add(caption);
			oNode.Tag = path;
			// A blank child without a Tag is a placeholder that gives the node an expand mark. The
			// real subfolders are read only when the node is opened.
			if (SubFolders(path).Length > 0)
				oNode.Nodes.Add(new TreeNode());
		}

		private static string[] SubFolders(string path)
		{
			try
			{
				string[] aFolders = Directory.GetDirectories(path);
				Array.Sort(aFolders);
				return aFolders;
			}
			catch (Exception)
			{
				// Unreadable folders, such as those denied to the user, count as having no
				// subfolders, so they get no expand mark.
				return new string[0];
			}
		}

		private void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Only the placeholder state is expanded. Real children all carry paths, so a later
			// expand keeps them as they are, and folders created since are not shown until
			// RefressTree runs.
			if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null && e.Node.Tag != null)
			{
				e.Node.Nodes.Clear();
				foreach (string sFolder in SubFolders((string)e.Node.Tag))
					AddFolder(e.Node.Nodes, sFolder, Path.GetFileName(sFolder));
			}
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag != null)
				ShowFolder((string)e.Node.Tag);
		}

		/// <summary>
		/// Shows the pictures of a folder, marking those already chosen.
		/// </summary>
		private void ShowFolder(string path)
		{
			// Keep must read the selection before Paths is replaced. Otherwise the ticks made in
			// the previous folder would be lost.
			Keep();
			m_sFolder = path;
			ArrayList alFiles = new ArrayList();
			if (Directory.Exists(path))
			{
				foreach (string sFile in Directory.GetFiles(path))
				{
					// The extension is compared in lower case without its dot, so "IMG.JPG"
					// matches "jpg".
					if (Array.IndexOf(m_aExtensions, Path.GetExtension(sFile).TrimStart('.').ToLower()) != -1)
						alFiles.Add(sFile);
				}
			}
			// The view's index i must match alFiles[i], so the re-ticking loop below depends on
			// Paths keeping this sorted order.
			alFiles.Sort();
			m_oPictures.Paths = (string[])alFiles.ToArray(typeof(string));
			for (int i = 0; i < alFiles.Count; i++)
			{
				// The match is an exact string comparison of full paths.
				if (m_alSelected.Contains(alFiles[i]))
					m_oPictures.SetSelected(i, true);
			}
		}

		/// <summary>
		/// Takes the choice made in the folder shown into the pictures chosen.
		/// </summary>
		private void Keep()
		{
			string[] aPaths = m_oPictures.Paths;
			for (int i = 0; i < aPaths.Length; i++)
			{
				// Newly ticked paths are appended with their current thumbnail, and unticked ones
				// are dropped. Choices from other folders are not touched, because only the shown
				// paths are visited.
				if (m_oPictures.IsSelected(i) && !m_alSelected.Contains(aPaths[i]))
				{
					m_alSelected.Add(aPaths[i]);
					m_htThumbs[aPaths[i]] = m_oPictures.GetThumbnail(i);
				}
				else if (!m_oPictures.IsSelected(i) && m_alSelected.Contains(aPaths[i]))
				{
					m_alSelected.Remove(aPaths[i]);
					m_htThumbs.Remove(aPaths[i]);
				}
			}
		}

		/// <summary>
		/// The pictures chosen and copies of their thumbnails (the caller disposes them), in the
		/// order they were chosen.
		/// </summary>
		public void GetSelectedPathsAndBitmaps(ref string[] paths, ref Bitmap[] thumbs)
		{
			Keep();
			paths = (string[])m_alSelected.ToArray(typeof(string));
			thumbs = new Bitmap[paths.Length];
			for (int i = 0; i < paths.Length; i++)
				thumbs[i] = m_htThumbs[paths[i]] == null ? null : new Bitmap((Bitmap)m_htThumbs[paths[i]]);
		}

		/// <summary>
		/// Leaves every chosen picture (also the handler of its button).
		/// </summary>
		public void ClearAll(object sender, EventArgs e)
		{
			m_alSelected.Clear();
			m_htThumbs.Clear();
			// Unticks the shown view as well, so the next Keep does not add its pictures back.
			m_oPictures.UnSelectAll(false);
		}

		/// <summary>
		/// Leaves every chosen picture.
		/// </summary>
		public void ClearAll()
		{
			ClearAll(null, null);
		}

		/// <summary>
		/// Starts a new choice: leaves every picture and reads the folder shown again.
		/// </summary>
		public void Reset()
		{
			ClearAll();
			EnableContinue = true;
			// ClearAll has already unticked the view, so the Keep inside ShowFolder adds nothing.
			// The initial path is used when no folder has been shown yet.
			ShowFolder(m_sFolder != "" ? m_sFolder : m_sInitialPath);
		}

		/// <summary>
		/// Stops making thumbnails.
		/// </summary>
		public void StopLoading()
		{
			m_oPictures.StopLoading();
		}

		private void Left1_Click(object sender, EventArgs e)
		{
			// Ticks only the shown folder's pictures; they join m_alSelected at the next Keep.
			m_oPictures.SelectAll();
		}

		private void Left2_Click(object sender, EventArgs e)
		{
			m_oPictures.UnSelectAll(false);
		}

		private void Right1_Click(object sender, EventArgs e)
		{
			if (OnRight1Click != null)
				OnRight1Click(this, e);
		}

		private void Right2_Click(object sender, EventArgs e)
		{
			if (OnRight2Click != null)
				OnRight2Click(this, e);
		}
	}
}
