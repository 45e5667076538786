/*
 * Lists the saved orders found under the work folder in an editable grid, previews each order's
 * screen images, and lets the user delete or duplicate orders, or pick one to modify. On load the
 * form localizes its captions, builds the optional progress dialog, loads every subfolder that
 * holds both order.xml and album.xml into the data source, and then shows or hides the action
 * buttons by row count. Each grid row holds four values: order number, creation time, folder path
 * and project name. Every action finds its folder through the Path cell. Modify only stores the
 * chosen folder in selectedPath and closes with OK, so the caller can read it.
 */
using fenvavik.utils;
using fenvavik.utils.Image;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace fenvavik.iDesk
{
	public class iDeskSavedAlbums : Form
	{

		/// <summary>
		/// Parent folder whose direct subfolders are the saved orders; it is scanned on load, and
		/// duplicates are copied into it.
		/// </summary>
		private string workFolder;

		/// <summary>
		/// Root folder for the message box config file and images that CreateProgressDialog needs.
		/// </summary>
		private string dataFolder;

		/// <summary>
		/// Handed to OrderControl to draw a new order number for each copy.
		/// </summary>
		private fenvavik.utils.Database.AccessDatabase database;

		private Config config;

		/// <summary>
		/// Each copy gets a fresh empty subfolder here, named by its new order number and stored in
		/// the order's IOFPath.
		/// </summary>
		private string orderFolder;

		/// <summary>
		/// Stays null when its config file or images folder is missing, or when loading fails; the
		/// progress helpers check for null, so actions still run without it.
		/// </summary>
		private iDeskMessageBoxController progressDlg;

		private iDeskSavedAlbumsLocalization locale;

		/// <summary>
		/// Cleared while DeleteOrders runs, so that row changes raised during removal do not reload
		/// the preview from a folder being deleted.
		/// </summary>
		private bool updateGrid = true;

		public Label lblTitle;

		private fenvavik.utils.SelectPicturesViewControl selectedPicturesViewer;

		private Panel pnlOrderPreview;

		private Splitter splOrderPreview;

		private Panel pnlOrderList;

		public Infragistics.Win.UltraWinGrid.UltraGrid uGridSavedAlbums;

		public Label lbPreviewImages;

		public Label lblChooseOption;

		public Infragistics.Win.Misc.UltraButton btnModifyProject;

		public Infragistics.Win.Misc.UltraButton btnDuplicateProject;

		public Infragistics.Win.Misc.UltraButton btnDeleteProject;

		private Infragistics.Win.UltraWinDataSource.UltraDataSource dsOrders;

		public Infragistics.Win.Misc.UltraButton btnCloseForm;

		public Label lblClose;

		public Label lblModify;

		public Label lblDuplicate;

		public Label lblDelete;

		private Container components = null;

		/// <summary>
		/// Set by UpdateSelectedAlbum to the Path cell of the first selected row, or to empty when
		/// reading fails; meant to be read after the form closes with OK.
		/// </summary>
		public string selectedPath = "";

		/// <summary>
		/// Builds only the controls; locale, folders, database and config stay null.
		/// </summary>
		public iDeskSavedAlbums()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The viewer is switched to order-position selection and given the image processor. Its
		/// all-loaded event is hooked to re-enable the delete button that UpdateImageViewer
		/// disables while a preview loads.
		/// </summary>
		public iDeskSavedAlbums(string workFolder, string dataFolder, iDeskSavedAlbumsLocalization locale, ImageProcessing imProc, string orderFolder, fenvavik.utils.Database.AccessDatabase database, Config config, DTPConfigFile DTPConfig)
		{
			InitializeComponent();
			this.locale = locale;
			this.workFolder = workFolder;
			this.database = database;
			this.config = config;
			this.dataFolder = dataFolder;
			this.orderFolder = orderFolder;
			selectedPicturesViewer.SelectionMode = SelectPicturesSelectionMode.SPSM_ORDERPOS_SELECT;
			selectedPicturesViewer.ImProc = imProc;
			selectedPicturesViewer.OnAllPicturesLoaded += OnSelectedPicturesViewer_OnAllPicturesLoaded;
		}

		/// <summary>
		/// Order matters: captions must be set first, the progress dialog must exist before any
		/// action, and FillDataOrders must run before SetControlsStatus, which reads the row count.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			Localize();
			CreateProgressDialog();
			FillDataOrders();
			SetControlsStatus();
		}

		private void btnDeleteProject_Click(object sender, EventArgs e)
		{
			DeleteSelectedOrders();
		}

		private void btnDuplicateProject_Click(object sender, EventArgs e)
		{
			DuplicateSelectedOrders();
		}

		/// <summary>
		/// The form closes with OK only when a row is selected; otherwise UpdateSelectedAlbum shows
		/// a message and the form stays open.
		/// </summary>
		private void btnModifyProject_Click(object sender, EventArgs e)
		{
			if (UpdateSelectedAlbum())
			{
				base.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCloseForm_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnGridSavedAlbums_AfterRowActivate(object sender, EventArgs e)
		{
			UpdateImageViewer();
		}

		/// <summary>
		/// Raised when the user edits the Name cell, the only writable column, so the new name is
		/// written back into that order's order.xml.
		/// </summary>
		private void OnDataSetOrders_CellDataUpdated(object sender, Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventArgs e)
		{
			UpdateOrderName(e.Row);
		}

		private void OnSelectedPicturesViewer_OnAllPicturesLoaded(object sender, EventArgs e)
		{
			btnDeleteProject.Enabled = true;
		}

		/// <summary>
		/// Application.DoEvents lets the dialog paint before the UI thread starts the blocking file
		/// work.
		/// </summary>
		private void StartProcessDialog(string title)
		{
			if (progressDlg != null)
			{
				progressDlg.ShowProgress(this, title, showCancelButton: true);
				progressDlg.Progress = 0;
				progressDlg.ShowWindow();
				Application.DoEvents();
			}
		}

		private void EndProcessDialog()
		{
			if (progressDlg != null)
			{
				progressDlg.Progress = 100;
				progressDlg.CloseProgress();
				progressDlg.CloseProgress2();
			}
		}

		private void SetProcessDialog(string text, int percent)
		{
			if (progressDlg != null)
			{
				progressDlg.Text = text;
				progressDlg.Progress = percent;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// GetSelectedFolders returns null when nothing is selected, which leads to a prompt
		/// instead. SetControlsStatus in finally hides the actions once the last row is gone.
		/// </summary>
		private void DeleteSelectedOrders()
		{
			try
			{
				string[] selectedFolders = GetSelectedFolders();
				if (selectedFolders != null)
				{
					if (MessageBox.Show(locale.localeMSGDeleteOrders, locale.localeMSGCaption_Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DeleteOrders(selectedFolders);
					}
				}
				else
				{
					MessageBox.Show(locale.localeMSGSelectToDelete, locale.localeMSGCaption_Select, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch
			{
			}
			finally
			{
				SetControlsStatus();
			}
		}

		/// <summary>
		/// The preview is emptied first so the viewer lets go of image paths inside the folders
		/// about to be removed. Progress after each folder is (i+1)*100/count, truncated; for 3
		/// folders it reads 33, 66, 100.
		/// </summary>
		private void DeleteOrders(string[] sourcefolders)
		{
			try
			{
				updateGrid = false;
				selectedPicturesViewer.UnSelectAll(notify: true);
				selectedPicturesViewer.Paths = null;
				StartProcessDialog(locale.localeMSGDeleting);
				for (int i = 0; i < sourcefolders.Length; i++)
				{
					if (progressDlg != null)
					{
						progressDlg.Text = locale.localeMSGDeleteOrder + sourcefolders[i];
					}
					DeleteOrder(sourcefolders[i]);
					SetProcessDialog(locale.localeMSGDeleteOrder + sourcefolders[i], (int)((double)((i + 1) * 100) / sourcefolders.Length));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			finally
			{
				updateGrid = true;
				EndProcessDialog();
			}
		}

		/// <summary>
		/// The grid row is removed even when the folder is already gone from disk.
		/// </summary>
		private void DeleteOrder(string sourcefolder)
		{
			try
			{
				if (Directory.Exists(sourcefolder))
				{
					Directory.Delete(sourcefolder, recursive: true);
				}
				RemoveOrderToGrid(sourcefolder);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// A single order is copied without asking; several need a Yes first.
		/// </summary>
		private void DuplicateSelectedOrders()
		{
			try
			{
				string[] selectedFolders = GetSelectedFolders();
				if (selectedFolders != null)
				{
					bool duplicate = true;
					if (selectedFolders.Length > 1)
					{
						duplicate = MessageBox.Show(locale.localeMSGAskDuplicate, locale.localeMSGCaption_Copy, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
					}
					if (duplicate)
					{
						if (!GetDuplicateProjectName(selectedFolders, out var projectname))
						{
							return;
						}
						DuplicateOrders(selectedFolders, projectname);
					}
				}
				else
				{
					MessageBox.Show(locale.localeMSGSelectToCopy, locale.localeMSGCaption_Select, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch
			{
			}
			finally
			{
				SetControlsStatus();
			}
		}

		/// <summary>
		/// The default name is the localized copy prefix plus the first order's EnvelopeName. With
		/// one folder the user may edit it, and cancelling returns false so nothing is copied. With
		/// several folders this name is replaced per copy in DuplicateOrder.
		/// </summary>
		private bool GetDuplicateProjectName(string[] sourcefolders, out string projectname)
		{
			projectname = "";
			bool result = true;
			try
			{
				string orderFile = sourcefolders[0] + "\\order.xml";
				fenvavik.OrderModel.Order order = (fenvavik.OrderModel.Order)ConfigManager.Load(orderFile, "LEXAMI", typeof(fenvavik.OrderModel.Order));
				projectname = locale.localeMSGCopyOf + order.EnvelopeName;
				if (sourcefolders.Length == 1)
				{
					result = GetUserProjectName(ref projectname);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				result = false;
			}
			return result;
		}

		private void DuplicateOrders(string[] sourcefolders, string projectname)
		{
			try
			{
				StartProcessDialog(locale.localeMSGCopying);
				for (int i = 0; i < sourcefolders.Length; i++)
				{
					if (progressDlg != null)
					{
						progressDlg.Text = locale.localeMSGCopyOrder + sourcefolders[i];
					}
					DuplicateOrder(sourcefolders[i], projectname, i, sourcefolders.Length);
					Application.DoEvents();
					SetProcessDialog(locale.localeMSGCopyOrder + sourcefolders[i], (int)((double)((i + 1) * 100) / sourcefolders.Length));
				}
			}
			catch
			{
			}
			finally
			{
				EndProcessDialog();
			}
		}

		private void DuplicateOrder(string sourcefolder, string projectname, int currentpos, int totalnumber)
		{
			try
			{
				string orderFile = sourcefolder + "\\order.xml";
				fenvavik.OrderModel.Order order = (fenvavik.OrderModel.Order)ConfigManager.Load(orderFile, "LEXAMI", typeof(fenvavik.OrderModel.Order));
				// Each copy takes a fresh order number from the database for this dealer; with none
				// there is no copy.
				string newOrderNumber = GetNewOrderNumber();
				if (newOrderNumber == "")
				{
					return;
				}
				// The copy goes under workFolder, and an empty folder with the same number goes
				// under orderFolder. A folder already at either place is deleted first, so each
				// starts fresh.
				string destinfolder = Path.Combine(workFolder, newOrderNumber);
				string path = Path.Combine(orderFolder, newOrderNumber);
				string copyOrderFile = destinfolder + "\\order.xml";
				if (Directory.Exists(destinfolder))
				{
					Directory.Delete(destinfolder, recursive: true);
				}
				if (CopyDirectory(sourcefolder, destinfolder))
				{
					if (totalnumber > 1)
					{
						// With several copies each one gets its own numbered name from its source:
						// prefix "Copy of", name "Summer" and currentpos 1 give "Copy of Summer
						// [0002]".
						projectname = string.Format("{0} {1} [{2:0000}]", locale.localeMSGCopyOf, order.EnvelopeName, currentpos + 1);
					}
					order.DealerOrderNumber = newOrderNumber;
					order.EnvelopeName = projectname;
					order.IOFPath = path;
					if (Directory.Exists(path))
					{
						Directory.Delete(path, recursive: true);
					}
					Directory.CreateDirectory(path);
					// The copied order.xml is overwritten with the new number, name and IOFPath
					// before the catalog is rewritten and the row is added.
					ConfigManager.Save(copyOrderFile, "LEXAMI", order);
					DuplicateAlbumCatalog(destinfolder);
					AddOrderToGrid(order, destinfolder);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Rewrites catalog.xml in the copy so that each picture's Original, Screen and Stamp path
		/// keeps only its file name under the new folder. For example, old\SCREEN\a.jpg becomes
		/// dest\SCREEN\a.jpg. Returns true when the catalog file exists and loading did not throw,
		/// and false when it is absent or an error occurred.
		/// </summary>
		private bool DuplicateAlbumCatalog(string destinfolder)
		{
			bool result = false;
			try
			{
				string path = Path.Combine(destinfolder, "catalog.xml");
				if (File.Exists(path))
				{
					Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList infoPictureList = (Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList)ConfigManager.Load(path, typeof(Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList));
					if (infoPictureList != null)
					{
						for (int i = 0; i < infoPictureList.Items.Length; i++)
						{
							Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture infoPicture = infoPictureList.Items[i];
							infoPicture.Original = Path.Combine(destinfolder, "ORIGINAL\\" + Path.GetFileName(infoPicture.Original));
							infoPicture.Screen = Path.Combine(destinfolder, "SCREEN\\" + Path.GetFileName(infoPicture.Screen));
							infoPicture.Stamp = Path.Combine(destinfolder, "STAMP\\" + Path.GetFileName(infoPicture.Stamp));
						}
						ConfigManager.Save(path, infoPictureList);
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			return result;
		}

		/// <summary>
		/// projectname changes only when the dialog returns OK.
		/// </summary>
		private bool GetUserProjectName(ref string projectname)
		{
			bool result = false;
			using (iDeskAlbum.Presentacion.Dialogos.DlgGuardarNombre dlgGuardarNombre = new iDeskAlbum.Presentacion.Dialogos.DlgGuardarNombre())
			{
				dlgGuardarNombre.ProjectNameText = projectname;
				if (dlgGuardarNombre.Mostrar(null, locale.localeMSGSave, new string[] { locale.localeMSGOK, locale.localeMSGCancel }) == DialogResult.OK)
				{
					result = true;
					projectname = dlgGuardarNombre.ProjectNameText;
				}
			}
			return result;
		}

		/// <summary>
		/// Matches the Path column (index 2) against the folder and removes only the first matching
		/// row.
		/// </summary>
		private void RemoveOrderToGrid(string destinfolder)
		{
			for (int i = 0; i < dsOrders.Rows.Count; i++)
			{
				Infragistics.Win.UltraWinDataSource.UltraDataRow ultraDataRow = dsOrders.Rows[i];
				if (ultraDataRow != null && ultraDataRow[2].ToString() == destinfolder)
				{
					dsOrders.Rows.Remove(ultraDataRow, false);
					break;
				}
			}
		}

		/// <summary>
		/// The value order must follow the data source columns Order, Date, Path and Name, because
		/// RemoveOrderToGrid and UpdateOrderName read them by index. Date is the folder's creation
		/// time as text.
		/// </summary>
		private void AddOrderToGrid(fenvavik.OrderModel.Order sourceorder, string destinfolder)
		{
			try
			{
				object[] values = new object[4]
				{
					sourceorder.DealerOrderNumber,
					Directory.GetCreationTime(destinfolder).ToString(),
					destinfolder,
					sourceorder.EnvelopeName
				};
				dsOrders.Rows.Add(values);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reports errors with a message and returns false instead of throwing, so DuplicateOrder
		/// skips saving and adding the row.
		/// </summary>
		private bool CopyDirectory(string Src, string Dst)
		{
			bool result = false;
			try
			{
				fenvavik.utils.FileManagement.FileManager.copyDirectory(Src, Dst);
				result = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			return result;
		}

		/// <summary>
		/// Asks OrderControl for an available order for config.DealerId and returns its number.
		/// </summary>
		private string GetNewOrderNumber()
		{
			fenvavik.ODBDManager.Orders.OrderControl orderControl = new fenvavik.ODBDManager.Orders.OrderControl(database);
			if (orderControl != null)
			{
				fenvavik.OrderModel.Order availableOrder = orderControl.getAvailableOrder(config.DealerId);
				if (availableOrder != null)
				{
					return availableOrder.DealerOrderNumber;
				}
			}
			return "";
		}

		/// <summary>
		/// Both the config file and the images folder under dataFolder must exist, or progressDlg
		/// stays null.
		/// </summary>
		private void CreateProgressDialog()
		{
			try
			{
				string fileName = Path.Combine(dataFolder, "Config\\MessageBoxes\\MessageBoxConfig.xml");
				string imagesFolder = Path.Combine(dataFolder, "Img\\MessageBoxes");
				if (!File.Exists(fileName))
				{
					return;
				}
				if (!Directory.Exists(imagesFolder))
				{
					return;
				}
				iDeskMessageBoxAppearance appearance = (iDeskMessageBoxAppearance)ConfigManager.Load(fileName, typeof(iDeskMessageBoxAppearance));
				progressDlg = new iDeskMessageBoxController(imagesFolder, appearance);
			}
			catch
			{
				progressDlg = null;
			}
		}

		/// <summary>
		/// Only direct subfolders holding both order.xml and album.xml are listed; one whose order
		/// fails to load is skipped so the rest still appear.
		/// </summary>
		private void FillDataOrders()
		{
			string[] directories = Directory.GetDirectories(workFolder);
			for (int i = 0; i < directories.Length; i++)
			{
				if (File.Exists(directories[i] + "\\order.xml") && File.Exists(directories[i] + "\\album.xml"))
				{
					try
					{
						fenvavik.OrderModel.Order sourceorder = (fenvavik.OrderModel.Order)ConfigManager.Load(directories[i] + "\\order.xml", "LEXAMI", typeof(fenvavik.OrderModel.Order));
						AddOrderToGrid(sourceorder, directories[i]);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Column captions are set by band index (Order, Date, Path, Name), not by display
		/// position; Name is shown second.
		/// </summary>
		private void Localize()
		{
			Text = locale.localeLblTitle;
			lblDuplicate.Text = locale.localeButtonCopy;
			lblDelete.Text = locale.localeButtonDelete;
			lblClose.Text = locale.localeButtonClose;
			lblModify.Text = locale.localeButtonEdit;
			lblChooseOption.Text = locale.localeLblAction;
			lblTitle.Text = locale.localeLblTitle;
			lbPreviewImages.Text = locale.localeLblPreview;
			uGridSavedAlbums.DisplayLayout.Bands[0].Columns[0].Header.Caption = locale.localeCellOrder;
			uGridSavedAlbums.DisplayLayout.Bands[0].Columns[1].Header.Caption = locale.localeCellDate;
			uGridSavedAlbums.DisplayLayout.Bands[0].Columns[2].Header.Caption = locale.localeCellPath;
			uGridSavedAlbums.DisplayLayout.Bands[0].Columns[3].Header.Caption = locale.localeProjectName;
		}

		/// <summary>
		/// Loads order.xml from the row's Path folder, puts the cell text into EnvelopeName and
		/// saves it. Any failure shows the cannot-change-name message.
		/// </summary>
		private void UpdateOrderName(Infragistics.Win.UltraWinDataSource.UltraDataRow row)
		{
			try
			{
				if (row != null && row[2] != null && row[3] != null)
				{
					string path = row[2].ToString();
					string orderFile = path + "\\order.xml";
					if (File.Exists(orderFile))
					{
						fenvavik.OrderModel.Order order = (fenvavik.OrderModel.Order)ConfigManager.Load(orderFile, "LEXAMI", typeof(fenvavik.OrderModel.Order));
						order.EnvelopeName = row[3].ToString();
						ConfigManager.Save(orderFile, "LEXAMI", order);
					}
				}
			}
			catch
			{
				MessageBox.Show(locale.localeMSGCantChangeName);
			}
		}

		/// <summary>
		/// Disables delete until the viewer reports all pictures loaded, then lists the *.jpg files
		/// in the active row's SCREEN folder. A missing SCREEN folder throws, which re-enables
		/// delete and shows the error.
		/// </summary>
		private void UpdateImageViewer()
		{
			if (!updateGrid)
			{
				return;
			}
			try
			{
				btnDeleteProject.Enabled = false;
				if (uGridSavedAlbums.ActiveRow == null)
				{
					return;
				}
				if (uGridSavedAlbums.ActiveRow.Cells["Path"] == null)
				{
					return;
				}
				string projectFolder = uGridSavedAlbums.ActiveRow.Cells["Path"].Value.ToString();
				string folder = projectFolder + "\\SCREEN";
				string[] files = Directory.GetFiles(folder, "*.jpg");
				ArrayList arrayList = new ArrayList();
				for (int i = 0; i < files.Length; i++)
				{
					if (File.Exists(files[i]))
					{
						arrayList.Add(files[i]);
					}
				}
				selectedPicturesViewer.Paths = (string[])arrayList.ToArray(typeof(string));
			}
			catch (Exception ex)
			{
				btnDeleteProject.Enabled = true;
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Only the first selected row is used, even when several are selected.
		/// </summary>
		private bool UpdateSelectedAlbum()
		{
			bool result = false;
			try
			{
				if (uGridSavedAlbums.Selected.Rows.Count > 0)
				{
					selectedPath = uGridSavedAlbums.Selected.Rows[0].Cells["Path"].Value.ToString();
					result = true;
				}
				else
				{
					MessageBox.Show(locale.localeMSGSelectToEdit, locale.localeMSGCaption_Select, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch
			{
				selectedPath = "";
			}
			finally
			{
				SetControlsStatus();
			}
			return result;
		}

		/// <summary>
		/// Returns null rather than an empty array when nothing is selected, and callers test for
		/// null.
		/// </summary>
		private string[] GetSelectedFolders()
		{
			string[] result = null;
			try
			{
				if (uGridSavedAlbums.Selected.Rows.Count > 0)
				{
					result = new string[uGridSavedAlbums.Selected.Rows.Count];
					for (int i = 0; i < uGridSavedAlbums.Selected.Rows.Count; i++)
					{
						result[i] = uGridSavedAlbums.Selected.Rows[i].Cells["Path"].Value.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Grid band columns and data source columns share the names Order, Date, Path and Name in
		/// the same order. Only Name is writable, and clicks select whole rows with extended
		/// multi-selection, which delete and duplicate act on.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Order");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Path");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, fixedHeader: false);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Order");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Date");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Path");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(fenvavik.iDesk.iDeskSavedAlbums));
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			uGridSavedAlbums = new Infragistics.Win.UltraWinGrid.UltraGrid();
			dsOrders = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			lblTitle = new System.Windows.Forms.Label();
			selectedPicturesViewer = new fenvavik.utils.SelectPicturesViewControl();
			lbPreviewImages = new System.Windows.Forms.Label();
			pnlOrderPreview = new System.Windows.Forms.Panel();
			lblClose = new System.Windows.Forms.Label();
			btnCloseForm = new Infragistics.Win.Misc.UltraButton();
			lblModify = new System.Windows.Forms.Label();
			btnModifyProject = new Infragistics.Win.Misc.UltraButton();
			lblDuplicate = new System.Windows.Forms.Label();
			btnDuplicateProject = new Infragistics.Win.Misc.UltraButton();
			lblDelete = new System.Windows.Forms.Label();
			lblChooseOption = new System.Windows.Forms.Label();
			btnDeleteProject = new Infragistics.Win.Misc.UltraButton();
			splOrderPreview = new System.Windows.Forms.Splitter();
			pnlOrderList = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)uGridSavedAlbums).BeginInit();
			((System.ComponentModel.ISupportInitialize)dsOrders).BeginInit();
			pnlOrderPreview.SuspendLayout();
			pnlOrderList.SuspendLayout();
			SuspendLayout();
			uGridSavedAlbums.DataSource = dsOrders;
			appearance.BackColor = Color.Transparent;
			uGridSavedAlbums.DisplayLayout.Appearance = appearance;
			uGridSavedAlbums.DisplayLayout.AutoFitColumns = true;
			ultraGridColumn.Header.VisiblePosition = 0;
			ultraGridColumn.Width = 99;
			ultraGridColumn2.Header.VisiblePosition = 2;
			ultraGridColumn2.Width = 182;
			ultraGridColumn3.Header.VisiblePosition = 3;
			ultraGridColumn3.Width = 199;
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridColumn4.Width = 348;
			ultraGridBand.Columns.AddRange(new object[4]
			{
				 ultraGridColumn,
				 ultraGridColumn2,
				 ultraGridColumn3,
				 ultraGridColumn4
			});
			ultraGridBand.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			uGridSavedAlbums.DisplayLayout.BandsSerializer.Add(ultraGridBand);
			uGridSavedAlbums.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			uGridSavedAlbums.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			uGridSavedAlbums.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			appearance2.BackColor = Color.Transparent;
			uGridSavedAlbums.DisplayLayout.Override.CardAreaAppearance = appearance2;
			appearance3.BackColor = Color.FromArgb(89, 135, 214);
			appearance3.BackColor2 = Color.FromArgb(7, 59, 150);
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.FontData.BoldAsString = "True";
			appearance3.FontData.Name = "Arial";
			appearance3.FontData.SizeInPoints = 10f;
			appearance3.ForeColor = Color.White;
			appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			uGridSavedAlbums.DisplayLayout.Override.HeaderAppearance = appearance3;
			uGridSavedAlbums.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			appearance4.BackColor = Color.FromArgb(89, 135, 214);
			appearance4.BackColor2 = Color.FromArgb(7, 59, 150);
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			uGridSavedAlbums.DisplayLayout.Override.RowSelectorAppearance = appearance4;
			appearance5.BackColor = Color.FromArgb(251, 230, 148);
			appearance5.BackColor2 = Color.FromArgb(238, 149, 21);
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			uGridSavedAlbums.DisplayLayout.Override.SelectedRowAppearance = appearance5;
			uGridSavedAlbums.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			uGridSavedAlbums.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			uGridSavedAlbums.Dock = DockStyle.Top;
			uGridSavedAlbums.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			uGridSavedAlbums.Location = new System.Drawing.Point(0, 23);
			uGridSavedAlbums.Name = "uGridSavedAlbums";
			uGridSavedAlbums.Size = new System.Drawing.Size(849, 222);
			uGridSavedAlbums.TabIndex = 0;
			uGridSavedAlbums.AfterRowActivate += new System.EventHandler(OnGridSavedAlbums_AfterRowActivate);
			uGridSavedAlbums.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(uGridSavedAlbums_AfterSelectChange);
			ultraDataColumn.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
			ultraDataColumn2.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
			ultraDataColumn3.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
			ultraDataColumn4.ReadOnly = Infragistics.Win.DefaultableBoolean.False;
			dsOrders.Band.Columns.AddRange(new object[4]
			{
				 ultraDataColumn,
				 ultraDataColumn2,
				 ultraDataColumn3,
				 ultraDataColumn4
			});
			dsOrders.CellDataUpdated += new Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventHandler(OnDataSetOrders_CellDataUpdated);
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Font = new System.Drawing.Font("Arial", 14f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblTitle.ForeColor = Color.White;
			lblTitle.Location = new System.Drawing.Point(0, 0);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(849, 23);
			lblTitle.TabIndex = 6;
			lblTitle.Text = "Select previous work to load";
			selectedPicturesViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			selectedPicturesViewer.AppBackSelectionColor = Color.BlueViolet;
			selectedPicturesViewer.AppInfoTextColor = Color.Black;
			selectedPicturesViewer.AppLineSelectionColor = Color.Black;
			selectedPicturesViewer.AppNoPictureTextColor = Color.Black;
			selectedPicturesViewer.AppNormalPictureLineColor = Color.HotPink;
			selectedPicturesViewer.AppSelectedBackColor1 = Color.White;
			selectedPicturesViewer.AppSelectedBackTextColor = Color.WhiteSmoke;
			selectedPicturesViewer.AppSelectedLineColor = Color.DarkGray;
			selectedPicturesViewer.BackColor2 = Color.Gray;
			selectedPicturesViewer.ImProc = null;
			selectedPicturesViewer.LocaleCargando = "Cargando...";
			selectedPicturesViewer.Location = new System.Drawing.Point(0, 35);
			selectedPicturesViewer.Name = "selectedPicturesViewer";
			selectedPicturesViewer.PathCodecs = null;
			selectedPicturesViewer.Paths = null;
			selectedPicturesViewer.SelectionMode = SelectPicturesSelectionMode.SPSM_CAPTURE;
			selectedPicturesViewer.Size = new System.Drawing.Size(849, 273);
			selectedPicturesViewer.TabIndex = 9;
			selectedPicturesViewer.ThumbWidth = 128;
			lbPreviewImages.Font = new System.Drawing.Font("Arial", 14f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lbPreviewImages.ForeColor = Color.White;
			lbPreviewImages.Location = new System.Drawing.Point(8, 4);
			lbPreviewImages.Name = "lbPreviewImages";
			lbPreviewImages.Size = new System.Drawing.Size(351, 23);
			lbPreviewImages.TabIndex = 8;
			lbPreviewImages.Text = "Preview:";
			pnlOrderPreview.Controls.Add(lblClose);
			pnlOrderPreview.Controls.Add(btnCloseForm);
			pnlOrderPreview.Controls.Add(lblModify);
			pnlOrderPreview.Controls.Add(btnModifyProject);
			pnlOrderPreview.Controls.Add(lblDuplicate);
			pnlOrderPreview.Controls.Add(btnDuplicateProject);
			pnlOrderPreview.Controls.Add(lblDelete);
			pnlOrderPreview.Controls.Add(lblChooseOption);
			pnlOrderPreview.Controls.Add(lbPreviewImages);
			pnlOrderPreview.Controls.Add(selectedPicturesViewer);
			pnlOrderPreview.Controls.Add(btnDeleteProject);
			pnlOrderPreview.Dock = DockStyle.Bottom;
			pnlOrderPreview.Location = new System.Drawing.Point(0, 232);
			pnlOrderPreview.Name = "pnlOrderPreview";
			pnlOrderPreview.Size = new System.Drawing.Size(849, 443);
			pnlOrderPreview.TabIndex = 9;
			lblClose.Anchor = AnchorStyles.Top;
			lblClose.BackColor = Color.Transparent;
			lblClose.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblClose.ForeColor = Color.White;
			lblClose.Location = new System.Drawing.Point(753, 408);
			lblClose.Name = "lblClose";
			lblClose.Size = new System.Drawing.Size(90, 26);
			lblClose.TabIndex = 18;
			lblClose.Text = "Close";
			lblClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			btnCloseForm.Anchor = AnchorStyles.Top;
			appearance6.BackColor = Color.Transparent;
			appearance6.ImageBackground = (Image)resourceManager.GetObject("appearance6.ImageBackground");
			appearance6.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnCloseForm.Appearance = appearance6;
			btnCloseForm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			btnCloseForm.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance7.ImageBackground = (Image)resourceManager.GetObject("appearance7.ImageBackground");
			appearance7.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnCloseForm.HotTrackAppearance = appearance7;
			btnCloseForm.HotTracking = true;
			btnCloseForm.Location = new System.Drawing.Point(761, 344);
			btnCloseForm.Name = "btnCloseForm";
			btnCloseForm.ShowFocusRect = false;
			btnCloseForm.ShowOutline = false;
			btnCloseForm.Size = new System.Drawing.Size(73, 62);
			btnCloseForm.SupportThemes = false;
			btnCloseForm.TabIndex = 17;
			btnCloseForm.Click += new System.EventHandler(btnCloseForm_Click);
			lblModify.Anchor = AnchorStyles.Top;
			lblModify.BackColor = Color.Transparent;
			lblModify.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblModify.ForeColor = Color.White;
			lblModify.Location = new System.Drawing.Point(240, 408);
			lblModify.Name = "lblModify";
			lblModify.Size = new System.Drawing.Size(90, 26);
			lblModify.TabIndex = 16;
			lblModify.Text = "Modify";
			lblModify.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			btnModifyProject.Anchor = AnchorStyles.Top;
			appearance8.BackColor = Color.Transparent;
			appearance8.ImageBackground = (Image)resourceManager.GetObject("appearance8.ImageBackground");
			appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnModifyProject.Appearance = appearance8;
			btnModifyProject.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			btnModifyProject.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance9.ImageBackground = (Image)resourceManager.GetObject("appearance9.ImageBackground");
			appearance9.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnModifyProject.HotTrackAppearance = appearance9;
			btnModifyProject.HotTracking = true;
			btnModifyProject.Location = new System.Drawing.Point(248, 344);
			btnModifyProject.Name = "btnModifyProject";
			btnModifyProject.ShowFocusRect = false;
			btnModifyProject.ShowOutline = false;
			btnModifyProject.Size = new System.Drawing.Size(73, 62);
			btnModifyProject.SupportThemes = false;
			btnModifyProject.TabIndex = 15;
			btnModifyProject.Click += new System.EventHandler(btnModifyProject_Click);
			lblDuplicate.Anchor = AnchorStyles.Top;
			lblDuplicate.BackColor = Color.Transparent;
			lblDuplicate.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblDuplicate.ForeColor = Color.White;
			lblDuplicate.Location = new System.Drawing.Point(128, 408);
			lblDuplicate.Name = "lblDuplicate";
			lblDuplicate.Size = new System.Drawing.Size(90, 26);
			lblDuplicate.TabIndex = 14;
			lblDuplicate.Text = "Duplicate";
			lblDuplicate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			btnDuplicateProject.Anchor = AnchorStyles.Top;
			appearance10.BackColor = Color.Transparent;
			appearance10.ImageBackground = (Image)resourceManager.GetObject("appearance10.ImageBackground");
			appearance10.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnDuplicateProject.Appearance = appearance10;
			btnDuplicateProject.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			btnDuplicateProject.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance11.ImageBackground = (Image)resourceManager.GetObject("appearance11.ImageBackground");
			appearance11.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnDuplicateProject.HotTrackAppearance = appearance11;
			btnDuplicateProject.HotTracking = true;
			btnDuplicateProject.Location = new System.Drawing.Point(136, 344);
			btnDuplicateProject.Name = "btnDuplicateProject";
			btnDuplicateProject.ShowFocusRect = false;
			btnDuplicateProject.ShowOutline = false;
			btnDuplicateProject.Size = new System.Drawing.Size(68, 61);
			btnDuplicateProject.SupportThemes = false;
			btnDuplicateProject.TabIndex = 13;
			btnDuplicateProject.Click += new System.EventHandler(btnDuplicateProject_Click);
			lblDelete.Anchor = AnchorStyles.Top;
			lblDelete.BackColor = Color.Transparent;
			lblDelete.Font = new System.Drawing.Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblDelete.ForeColor = Color.White;
			lblDelete.Location = new System.Drawing.Point(13, 408);
			lblDelete.Name = "lblDelete";
			lblDelete.Size = new System.Drawing.Size(90, 26);
			lblDelete.TabIndex = 12;
			lblDelete.Text = "Delete";
			lblDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			lblChooseOption.Font = new System.Drawing.Font("Arial", 14f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblChooseOption.ForeColor = Color.White;
			lblChooseOption.Location = new System.Drawing.Point(3, 312);
			lblChooseOption.Name = "lblChooseOption";
			lblChooseOption.Size = new System.Drawing.Size(351, 23);
			lblChooseOption.TabIndex = 10;
			lblChooseOption.Text = "Choose one action:";
			btnDeleteProject.Anchor = AnchorStyles.Top;
			appearance12.BackColor = Color.Transparent;
			appearance12.ImageBackground = (Image)resourceManager.GetObject("appearance12.ImageBackground");
			appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnDeleteProject.Appearance = appearance12;
			btnDeleteProject.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
			btnDeleteProject.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance13.ImageBackground = (Image)resourceManager.GetObject("appearance13.ImageBackground");
			appearance13.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			btnDeleteProject.HotTrackAppearance = appearance13;
			btnDeleteProject.HotTracking = true;
			btnDeleteProject.Location = new System.Drawing.Point(21, 344);
			btnDeleteProject.Name = "btnDeleteProject";
			btnDeleteProject.ShowFocusRect = false;
			btnDeleteProject.ShowOutline = false;
			btnDeleteProject.Size = new System.Drawing.Size(70, 61);
			btnDeleteProject.SupportThemes = false;
			btnDeleteProject.TabIndex = 11;
			btnDeleteProject.Click += new System.EventHandler(btnDeleteProject_Click);
			splOrderPreview.Dock = DockStyle.Right;
			splOrderPreview.Location = new System.Drawing.Point(4, 222);
			splOrderPreview.Name = "splOrderPreview";
			splOrderPreview.Size = new System.Drawing.Size(845, 10);
			splOrderPreview.TabIndex = 10;
			splOrderPreview.TabStop = false;
			pnlOrderList.Controls.Add(uGridSavedAlbums);
			pnlOrderList.Controls.Add(lblTitle);
			pnlOrderList.Dock = DockStyle.Top;
			pnlOrderList.Location = new System.Drawing.Point(0, 0);
			pnlOrderList.Name = "pnlOrderList";
			pnlOrderList.Size = new System.Drawing.Size(849, 222);
			pnlOrderList.TabIndex = 11;
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			BackColor = Color.FromArgb(141, 141, 141);
			base.ClientSize = new System.Drawing.Size(849, 675);
			base.Controls.Add(splOrderPreview);
			base.Controls.Add(pnlOrderPreview);
			base.Controls.Add(pnlOrderList);
			base.Icon = (System.Drawing.Icon)resourceManager.GetObject("$this.Icon");
			base.MinimizeBox = false;
			base.MinimumSize = new System.Drawing.Size(400, 300);
			base.Name = "iDeskSavedAlbums";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Order managment";
			base.Load += new System.EventHandler(OnFormLoad);
			((System.ComponentModel.ISupportInitialize)uGridSavedAlbums).EndInit();
			((System.ComponentModel.ISupportInitialize)dsOrders).EndInit();
			pnlOrderPreview.ResumeLayout(false);
			pnlOrderList.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Button visibility is refreshed on every selection change; the preview reloads only while
		/// at least one row is selected.
		/// </summary>
		private void uGridSavedAlbums_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			try
			{
				SetControlsStatus();
				if (((Infragistics.Win.UltraWinGrid.UltraGrid)sender).Selected.Rows.Count > 0)
				{
					UpdateImageViewer();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The action buttons and their labels show only while the data source has at least one
		/// row; Close stays visible.
		/// </summary>
		private void SetControlsStatus()
		{
			bool hasOrders = dsOrders != null && dsOrders.Rows != null && dsOrders.Rows.Count > 0;
			lblChooseOption.Visible = hasOrders;
			btnModifyProject.Visible = hasOrders;
			lblModify.Visible = hasOrders;
			btnDuplicateProject.Visible = hasOrders;
			lblDuplicate.Visible = hasOrders;
			btnDeleteProject.Visible = hasOrders;
			lblDelete.Visible = hasOrders;
		}
	}
}
