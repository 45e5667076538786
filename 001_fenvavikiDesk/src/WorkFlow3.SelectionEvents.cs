/*
 * These handlers drive the kiosk's screen flow, from the startup file check and promo page through
 * module, folder and product selection to the payment page. Each handler hides or shows one of the
 * shared view controls and updates shared state: mySelection, pathToLoadAlbum, the chosen album,
 * gift or composition, myOrder and the infosNewAlbum cache. Folder selection leads either to a
 * print job, to product selection for a new album, composition or gift, or straight to reopening a
 * saved album. The chosen images and product are passed through createOrder, constructCatalog and
 * startModule. Language changes push freshly translated locale objects into every control.
 */
namespace fenvavik.iDesk
{
    using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
    using GardeRio;
    using iDeskAlbum;
    using iDeskCart;
    using iDeskMoreProducts;
    using iDeskOrderOutput;
    using iDeskPrint;
    using iDeskPrintProduct;
    using iDeskSelectModule;
    using iDeskSelectProduct;
    using iDeskSummary;
    using iDeskTermsOfUse;
    using fenvavik.Catalog;
    using fenvavik.EmbeddedNavigator;
    using fenvavik.OrderModel;
    using fenvavik.ProductModel;
    using fenvavik.ProductModel.Products;
    using fenvavik.Splash;
    using fenvavik.utils;
    using fenvavik.utils.CheckRequeriments.Objects;
    using fenvavik.utils.Database;
    using fenvavik.utils.Image;
    using fenvavik.utils.MultiLanguage;
    using fenvavik.utils.SendOrder;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class WorkFlow3
	{
		// Methods
		private void checkFiles()
		{
			// Checks seven configuration files under sDataFolder\Config in a fixed order. The
			// splash text names each file before its check, and the method stops at the first file
			// that is missing.
			string path = Path.Combine(this.sDataFolder, @"Config\Promo\PromoConfig.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				// The exception carries the translated message with the missing path, so the
				// caller can show which file is absent. The files after it are not checked.
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\VirtualTPV\VirtualTPVConfig.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\SelectProduct\SelectProductConfig.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\SelectFolder\SelectFolder.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\Cart\Cart.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\Summary\SummaryConfig.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
			path = Path.Combine(this.sDataFolder, @"Config\TermsOfUse\TermsOfUseConfig.xml");
			this.oSplashControl.setText(this.MyTranslator.Literal("MSGCheckingFiles", new object[] { path }));
			if (!File.Exists(path))
			{
				throw new Exception(this.MyTranslator.Literal("MSGNoExistNeedFile", new object[] { path }));
			}
		}

		private void Promo_documentComplete(string url)
		{
            // When the browser timed out, the control is pointed at the local NoPromo.htm page.
            // The url variable is overwritten as well, so the check below tests that file URL and
            // not the one that failed to load.
            if (this.oPromoControl.BrowserTimeOut)
            {
                this.oPromoControl.Url = "file:///" + Path.Combine(this.sDataFolder, "NoPromo.htm");
                url = "file:///" + Path.Combine(this.sDataFolder, "NoPromo.htm");
                this.oPromoControl.load();
            }
            // The promo is shown if the URL contains the dealer promo URL, contains "file:", or is
            // non-empty. Only an empty URL can reach the message-box branch, and even then not
            // when DealerPromoURL is empty, because IndexOf of an empty string returns 0.
            if (((url.ToUpper().IndexOf(this.myDealer.DealerPromoURL.ToUpper()) != -1) || (url.IndexOf("file:") != -1)) || (url.Length != 0))
            {
                this.oPromoControl.show();
            }
            else if (this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoLoadPromo"), MessageType.Question, this.MyTranslator.Literal("accept"), null, null, null, null) == DialogResult.OK)
            {
                // The user could not see the promo, so the flow goes straight to product
                // selection. Without a connection and outside offline mode, the user is told which
                // payment mode applies.
                this.showSelectProduct();
                if (!this.bInternet && !this.bIsOffline)
                {
                    if (this.existePagoSinInternet())
                    {
                        this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoInternetModeInfoPagoConCD"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
                    }
                    else
                    {
                        this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoInternetModeInfo"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
                    }
                }
                this.oPromoControl.hide();
            }
            this.myForm.BringToFront();
            this.myForm.Show();
            // Splash visibility is read before HideSplash clears it. The catalog is loaded only on
            // the first completed document, while the splash is still up, so later page loads do
            // not reload it.
            bool showSplash = this.oSplashControl.Visible;
            this.oSplashControl.HideSplash();
            if (showSplash)
            {
                this.doLoadCatalog();
            }
        }

		private void Promo_button1Clicked(object sender, EventArgs e)
		{
			// Leaves the promo for product selection. The offline notice repeats the choice made
			// in Promo_documentComplete, based on existePagoSinInternet.
			this.hideViews();
			this.showSelectProduct();
			this.myForm.BringToFront();
			this.myForm.Show();
			this.oSplashControl.HideSplash();
			if (!this.bInternet && !this.bIsOffline)
			{
				if (this.existePagoSinInternet())
				{
					this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoInternetModeInfoPagoConCD"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
				}
				else
				{
					this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoInternetModeInfo"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
				}
			}
			// After a browser timeout the catalog is loaded here, as the timed-out path may not
			// have gone through the splash check in Promo_documentComplete.
			if (this.oPromoControl.BrowserTimeOut)
			{
				this.doLoadCatalog();
			}
		}

		private void VirtualTPV_closing(CancelEventArgs e)
		{
		}

		private void VirtualTPV_documentComplete(string url)
		{
			// The KO and OK URLs are tested before the base TPV URL. If they contain the base URL,
			// testing the base first would catch them and show the payment page again. A KO page
			// offers to go back to the summary.
			if (url.IndexOf(this.oConfig.VirtualTpvUrlKo) != -1)
			{
				if (this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNoVirtualTPVOK"), MessageType.Question, this.MyTranslator.Literal("accept"), null, null, null, null) == DialogResult.OK)
				{
					this.hideViews();
					this.oSummaryControl.Show();
				}
			}
			else if (url.IndexOf(this.oConfig.VirtualTpvUrlOk) != -1)
			{
				this.hideViews();
				// The order is marked paid before sendOrder, so the sent order carries the paid
				// flag.
				this.myOrder.Paid = true;
				this.sendOrder();
			}
			else if (url.IndexOf(this.oConfig.VirtualTpvUrl) != -1)
			{
				// Processes pending window messages between hiding the views and showing the
				// payment page.
				Application.DoEvents();
				this.hideViews();
				Application.DoEvents();
				this.oVirtualTPVControl.show();
				Application.DoEvents();
			}
		}

		private void VirtualTPV_button1Clicked(object sender, EventArgs e)
		{
			this.hideViews();
			this.oSummaryControl.Show();
		}

		private void oVirtualTPVControl_CancelarTPV(object sender, EventArgs e)
		{
			// Cancelling the payment page returns to the summary without changing the order's paid
			// flag.
			this.oSummaryControl.Show();
			this.oVirtualTPVControl.hide();
		}

		private void SelectModuleControl_LangChanged(string newLangCode)
		{
			// The translator language is set first, because every load…Language call below reads
			// its literals from MyTranslator. Each call receives the control's current locale
			// object and returns the updated one.
			this.MyTranslator.SetLang(newLangCode);
			this.oSelectProductControl.Locales = this.loadSelectProductLanguage(this.oSelectProductControl.Locales);
			// The tree node captions of the product view are copied from the reloaded locales, so
			// albums, compositions and gifts show the new language.
			this.oSelectProductControl.View.LocaleTreeNodeAlbum = this.oSelectProductControl.Locales.LocaleAlbumes;
			this.oSelectProductControl.View.LocaleTreeNodeComposition = this.oSelectProductControl.Locales.LocaleCompositions;
			this.oSelectProductControl.View.LocaleTreeNodeGift = this.oSelectProductControl.Locales.LocaleGifts;
			this.oCartControl.Locales = this.loadCartLanguage(this.oCartControl.Locales);
			this.oVirtualTPVControl.Localization = this.loadNavigatorLanguage(this.oVirtualTPVControl.Localization);
			this.oPrintControl.Localization = this.loadPrintLanguage(this.oPrintControl.Localization);
			this.oPrintProductControl.Locales = this.loadPrintProductLanguage(this.oPrintProductControl.Locales);
			this.oPromoControl.Localization = this.loadPromoLanguage(this.oPromoControl.Localization);
			this.oSelectFolderControl.Locales = this.loadSelectFolderLanguage(this.oSelectFolderControl.Locales);
			if (this.oSelectFolderControl != null)
			{
				this.oSelectFolderControl.RefressTree();
			}
			this.oSelectModuleControl.Localization = this.loadSelectModuleLanguage(this.oSelectModuleControl.Localization);
			this.oSummaryControl.Locales = this.loadSummaryLanguage(this.oSummaryControl.Locales);
			this.oTermsOfUseControl.Localization = this.loadTermsOfUseLanguage(this.oTermsOfUseControl.Localization);
			this.ftpSend.InitLang(this.MyTranslator);
			this.ftpSend.Locale = this.loadSendOrderLocalization(this.ftpSend.Locale);
			// After the new language is applied, the send component's localization and directory
			// history are reloaded.
			this.ftpSend.HistorialDirectorios();
			this.oMoreProductsController.Locales = this.loadMoreProductsLanguage(this.oMoreProductsController.Locales);
			this.oOutputController.Locales = this.loadOutputLanguage(this.oOutputController.Locales);
			this.oAlbumControl.SetLanguageCode(newLangCode);
			this.oCompControl.SetLanguageCode(newLangCode);
			this.oGiftControl.SetLanguageCode(newLangCode);
			// The product tree is rebuilt for the new upper-case language code, using the current
			// folders and the album, composition and gift lists.
			this.oSelectProductControl.setIdiomas(newLangCode.ToUpper(), this.folders, this.oAlbumList, this.oCompList, this.oGiftList);
			Application.DoEvents();
			// The language is stored in oConfig last. It reaches disk only when
			// iDeskConfigManager.save runs later, in the folder handlers.
			this.oConfig.Language = newLangCode;
		}

		private void SelectModuleControl_CopiasButtonClick(object sender, EventArgs e)
		{
			// Print mode can only be entered when at least one print product exists. Otherwise the
			// click does nothing.
			if ((this.myPrints != null) && (this.myPrints.Length > 0))
			{
				this.oSelectModuleControl.Hide();
				this.mySelection = ModuleSelection.PRINT;
				this.oSelectFolderControl.Reset();
				this.oSelectFolderControl.Show();
				GC.Collect();
			}
		}

		private void SelectModuleControl_OthersButtonClick(object sender, EventArgs e)
		{
			// Clearing pathToLoadAlbum makes SelectFolder_OnRight1Click treat the selection as a
			// new album, composition or gift, not a reopened saved album.
			this.pathToLoadAlbum = string.Empty;
			this.oSelectModuleControl.Hide();
			this.mySelection = ModuleSelection.ALBUMCOMPOSERGIFT;
			this.oSelectFolderControl.Reset();
			this.oSelectFolderControl.Show();
		}

		private void oSelectModuleControl_OpenAlbumClick(object sender, EventArgs e)
		{
            // A saved album cannot be opened while the current order already holds jobs. The user
            // is told so and sent to the more-products view instead.
            if (this.myOrder != null && this.myOrder.NumberOfJobs > 0)
            {
                this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("NoAlbumAdded"), MessageType.Info, this.MyTranslator.Literal("LocaleAñadir"), null, null, null, null);
                this.hideViews();
                this.oMoreProductsController.Show();
                return;
            }
            this.oSelectFolderControl.Reset();
            // Every caption of the saved-albums dialog is translated now, in the current language,
            // before the dialog is built.
            iDeskSavedAlbumsLocalization localization = new iDeskSavedAlbumsLocalization();
            localization.localeLblTitle = this.MyTranslator.Literal("SavedAlbumsLblTitle");
            localization.localeButtonContinue = this.MyTranslator.Literal("SavedAlbumsContinue");
            localization.localeButtonCopy = this.MyTranslator.Literal("SavedAlbumsDuplicar");
            localization.localeButtonDelete = this.MyTranslator.Literal("SavedAlbumsBorrar");
            localization.localeButtonClose = this.MyTranslator.Literal("SavedAlbumsCerrar");
            localization.localeButtonEdit = this.MyTranslator.Literal("SavedAlbumsModificar");
            localization.localeCellDate = this.MyTranslator.Literal("SavedAlbumsCellDate");
            localization.localeCellOrder = this.MyTranslator.Literal("SavedAlbumsCellOrder");
            localization.localeCellPath = this.MyTranslator.Literal("SavedAlbumsCellPath");
            localization.localeLblAction = this.MyTranslator.Literal("SavedAlbumsChooseOption");
            localization.localeProjectName = this.MyTranslator.Literal("SavedAlbumsCellProject");
            localization.localeLblPreview = this.MyTranslator.Literal("SavedAlbumsLblPreview");
            localization.localeMSGCaption_Delete = this.MyTranslator.Literal("SavedAlbumsMSGCaption_Delete");
            localization.localeMSGCaption_Copy = this.MyTranslator.Literal("SavedAlbumsMSGCaption_Copy");
            localization.localeMSGCaption_Select = this.MyTranslator.Literal("SavedAlbumsMSGCaption_Select");
            localization.localeMSGCantChangeName = this.MyTranslator.Literal("SavedAlbumsMSGCantChangeName");
            localization.localeMSGDeleteOrders = this.MyTranslator.Literal("SavedAlbumsMSGDeleteOrders");
            localization.localeMSGSelectToDelete = this.MyTranslator.Literal("SavedAlbumsMSGSelectToDelete");
            localization.localeMSGSelectToEdit = this.MyTranslator.Literal("SavedAlbumsMSGSelectToEdit");
            localization.localeMSGAskDuplicate = this.MyTranslator.Literal("SavedAlbumsMSGAskDuplicate");
            localization.localeMSGSelectToCopy = this.MyTranslator.Literal("SavedAlbumsMSGSelectToCopy");
            localization.localeMSGCopying = this.MyTranslator.Literal("SavedAlbumsMSGCopying");
            localization.localeMSGCopyOrder = this.MyTranslator.Literal("SavedAlbumsMSGCopyOrder");
            localization.localeMSGDeleting = this.MyTranslator.Literal("SavedAlbumsMSGDeleting");
            localization.localeMSGDeleteOrder = this.MyTranslator.Literal("SavedAlbumsMSGDeleteOrder");
            localization.localeMSGCopyOf = this.MyTranslator.Literal("SavedAlbumsMSGCopyOf");
            localization.localeMSGSave = this.MyTranslator.Literal("SavedAlbumsMSGSave");
            localization.localeMSGOK = this.MyTranslator.Literal("SavedAlbumsMSGOK");
            localization.localeMSGCancel = this.MyTranslator.Literal("SavedAlbumsMSGCancel");

            iDeskSavedAlbums albums = new iDeskSavedAlbums(Path.Combine(this.sDataFolder, @"WorkFolder\"),
                this.sDataFolder, localization, this.imgProc, Path.Combine(this.sDataFolder, @"Orders\"), this.bd,
                this.oConfig, (DTPConfigFile)null);
            // With OK and a chosen path, the album is reopened at once by calling
            // SelectFolder_OnRight1Click directly, with null sender and arguments. Any other
            // result with a chosen path shows folder selection first, so images can be added
            // before continuing.
            if (albums.ShowDialog(this.myForm) == DialogResult.OK)
            {
                if (albums.selectedPath != "")
                {
                    this.pathToLoadAlbum = albums.selectedPath;
                    this.oSelectModuleControl.Hide();
                    this.mySelection = ModuleSelection.ALBUMCOMPOSERGIFT;
                    this.SelectFolder_OnRight1Click(null, null);
                }
            }
            else
            {
                if (albums.selectedPath != "")
                {
                    this.pathToLoadAlbum = albums.selectedPath;
                    this.oSelectModuleControl.Hide();
                    this.mySelection = ModuleSelection.ALBUMCOMPOSERGIFT;
                    this.oSelectFolderControl.Show();
                }
            }
            // The dialog is disposed on every path that reaches here, after selectedPath has been
            // read.
            albums.Dispose();
        }

		private void oSelectModuleControl_HelpClick(HelpSection hs)
		{
			try
			{
				// The help file is looked up in the folder of the selected language code, for
				// example Help\es\CPHelp.chm. If it is not there, Help\en\CPHelp.chm is opened.
				if (File.Exists(Path.Combine(this.sDataFolder, string.Format(@"Help\{0}\CPHelp.chm", this.MyTranslator.SelectedLangCode))))
				{
					Help.ShowHelp(this.myForm, Path.Combine(this.sDataFolder, string.Format(@"Help\{0}\CPHelp.chm", this.MyTranslator.SelectedLangCode)));
				}
				else
				{
					Help.ShowHelp(this.myForm, Path.Combine(this.sDataFolder, string.Format(@"Help\{0}\CPHelp.chm", "en")));
				}
			}
			catch (Exception exception)
			{
				// Exceptions from opening help are caught, and the message is stored in a local
				// that is never read.
				string message = exception.Message;
			}
		}

		private void oSelectModuleControl_ViewOrdersClick(object sender, EventArgs e)
		{
			this.ftpSend.ShowDialog(this.myForm);
		}

		private void oSelectModuleControl_ViewGoBackClick(object sender, EventArgs e)
		{
			this.hideViews();
			// The current order is handed to the more-products view before it shows, so that view
			// works on the same order object.
			this.oMoreProductsController.Order = this.myOrder;
			this.oMoreProductsController.Show();
		}

		private void SelectProduct_ClickButtonRight1(object sender, EventArgs e)
		{
			string[] sPaths = null;
			Bitmap[] bPreviews = null;
			// A product must be selected. Album is tested before gift, and gift before
			// composition, so only the first one found is used. The other two product fields are
			// set to null, leaving one current product.
			if (((this.oSelectProductControl.Album != null) || (this.oSelectProductControl.Gift != null)) || (this.oSelectProductControl.Composition != null))
			{
				if (this.oSelectProductControl.Album != null)
				{
					if (!this.oSelectProductControl.EnableContinue)
					{
						return;
					}
					this.myAlbum = this.oSelectProductControl.Album;
					this.myGift = null;
					this.myComposition = null;
					// The template download dialog opens only when the web service is enabled, the
					// bInternet flag is set, a live connection check succeeds and DownloadTemplate
					// returns true. Cancelling that dialog ends the handler before an order is
					// created.
					if (((this.oConfig.UseWebService && this.bInternet) && new CheckInternet().checkInternet()) && this.myCatalog.DownloadTemplate(this.myAlbum))
					{
						if (this.frmDownload == null)
						{
							// The download form is created once and reused on later clicks.
							this.frmDownload = new fenvavik.Catalog.DownloadTemplate(this.myCatalog);
						}
						this.myCatalog.FormDownload = this.frmDownload;
						this.myCatalog.Locale = this.loadWebCatalogLanguage(new WebCatalogManagerLocalization());
						if (this.frmDownload.ShowDialog(this.myForm) == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				else if (this.oSelectProductControl.Gift != null)
				{
					if (!this.oSelectProductControl.EnableContinue)
					{
						return;
					}
					this.myGift = this.oSelectProductControl.Gift;
					this.myAlbum = null;
					this.myComposition = null;
					if (((this.oConfig.UseWebService && this.bInternet) && new CheckInternet().checkInternet()) && this.myCatalog.DownloadTemplate(this.myGift))
					{
						if (this.frmDownload == null)
						{
							this.frmDownload = new fenvavik.Catalog.DownloadTemplate(this.myCatalog);
						}
						this.myCatalog.FormDownload = this.frmDownload;
						this.myCatalog.Locale = this.loadWebCatalogLanguage(new WebCatalogManagerLocalization());
						if (this.frmDownload.ShowDialog(this.myForm) == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				else if (this.oSelectProductControl.Composition != null)
				{
					if (!this.oSelectProductControl.EnableContinue)
					{
						return;
					}
					this.myComposition = this.oSelectProductControl.Composition;
					this.myAlbum = null;
					this.myGift = null;
					if (((this.oConfig.UseWebService && this.bInternet) && new CheckInternet().checkInternet()) && this.myCatalog.DownloadTemplate(this.myComposition))
					{
						// In the composition branch the form is assigned to the catalog only when
						// the catalog has none yet.
						if (this.myCatalog.FormDownload == null)
						{
							if (this.frmDownload == null)
							{
								this.frmDownload = new fenvavik.Catalog.DownloadTemplate(this.myCatalog);
							}
							this.myCatalog.FormDownload = this.frmDownload;
						}
						this.myCatalog.Locale = this.loadWebCatalogLanguage(new WebCatalogManagerLocalization());
						if (this.frmDownload.ShowDialog(this.myForm) == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				// The selected image paths and previews come from the folder control. The preview
				// count decides whether an order can be built.
				this.oSelectFolderControl.GetSelectedPathsAndBitmaps(ref sPaths, ref bPreviews);
				if (bPreviews.Length != 0)
				{
					// Continue buttons are disabled while the config is saved with InitialPath set
					// to the last selected folder, the order is created and the module starts, and
					// they are re-enabled afterwards.
					this.oSelectFolderControl.EnableContinue = false;
					this.oSelectFolderControl.StopLoading();
					this.oConfig.InitialPath = this.oSelectFolderControl.LastSelectedPath;
					iDeskConfigManager.save(this.oConfig, Path.Combine(this.sDataFolder, @"Config\config.xml"), "YOUR_PASSWORD", true);
					this.createOrder();
					this.oSelectFolderControl.EnableContinue = true;
					this.oSelectProductControl.EnableContinue = false;
					this.oSelectProductControl.EnableGoBack = false;
					this.oSelectProductControl.EnableSelect = false;
					// The picture catalog is built only when infosNewAlbum is empty.
					// SelectFolder_OnRight1Click clears it through ReleaseOLDAlbumInfo, so each
					// new folder confirmation rebuilds it once.
					if (this.infosNewAlbum == null)
					{
						this.infosNewAlbum = this.constructCatalog(sPaths, bPreviews);
					}
					this.startModule(this.infosNewAlbum, bPreviews);
					this.oSelectProductControl.EnableContinue = true;
					this.oSelectProductControl.EnableGoBack = true;
					this.oSelectProductControl.EnableSelect = true;
					this.hideViews();
				}
				else
				{
					this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNeedSelectImage"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
				}
			}
			else
			{
				this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNeedSelectProduct"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
			}
		}

        private void SelectProduct_ClickButtonRight2(object sender, EventArgs e)
		{
			// Going back clears the folder selection before the folder view is shown again.
			this.oSelectFolderControl.ClearAll(null, null);
			this.oSelectFolderControl.Show();
			this.oSelectProductControl.Hide();
		}

		private void oSelectProductControl_AfterSelectNode(object sender, EventArgs e)
		{
			// Continue is allowed for a product whose template file exists locally, or when
			// bInternet is set so the template can be downloaded. For example, an album with a
			// missing Path and no internet shows the download message and disables Continue. With
			// internet, Continue is enabled, but the message visibility is left as it was.
			if (this.oSelectProductControl.Album != null)
			{
				if (File.Exists(this.oSelectProductControl.Album.Path))
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = false;
					this.oSelectProductControl.EnableContinue = true;
				}
				else if (!this.bInternet)
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = true;
					this.oSelectProductControl.EnableContinue = false;
				}
				else
				{
					this.oSelectProductControl.EnableContinue = true;
				}
			}
			else if (this.oSelectProductControl.Composition != null)
			{
				if (File.Exists(this.oSelectProductControl.Composition.Path))
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = false;
					this.oSelectProductControl.EnableContinue = true;
				}
				else if (!this.bInternet)
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = true;
					this.oSelectProductControl.EnableContinue = false;
				}
				else
				{
					this.oSelectProductControl.EnableContinue = true;
				}
			}
			else if (this.oSelectProductControl.Gift != null)
			{
				if (File.Exists(this.oSelectProductControl.Gift.Path))
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = false;
					this.oSelectProductControl.EnableContinue = true;
				}
				else if (!this.bInternet)
				{
					this.oSelectProductControl.VisibleDownloadTemplateMessage = true;
					this.oSelectProductControl.EnableContinue = false;
				}
				else
				{
					this.oSelectProductControl.EnableContinue = true;
				}
			}
		}

		private void ReleaseOLDAlbumInfo()
		{
			if (this.infosNewAlbum != null)
			{
				// The cached catalog entries are cleared and the field is set to null, so the next
				// product confirmation builds a fresh catalog from the current selection.
				Array.Clear(this.infosNewAlbum, 0, this.infosNewAlbum.Length);
				this.infosNewAlbum = null;
			}
		}

		private void SelectFolder_OnRight1Click(object sender, EventArgs e)
		{
			string[] strArray2 = null;
			Bitmap[] bitmapArray2 = null;
			string[] strArray3 = null;
			Bitmap[] bitmapArray3 = null;

            // The old catalog is always released first, on every path through this handler.
            this.ReleaseOLDAlbumInfo();
			Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[] array;
			// In print mode the images go directly into an order and a module. No product
			// selection is needed.
			if (this.mySelection == ModuleSelection.PRINT)
			{
				this.oSelectFolderControl.GetSelectedPathsAndBitmaps(ref strArray2, ref bitmapArray2);
				if (bitmapArray2.Length != 0)
				{
					this.oSelectFolderControl.EnableContinue = false;
					this.oSelectFolderControl.StopLoading();
					// The folder selection is cleared before the order is built. The paths and
					// bitmaps were already copied into the local arrays.
					this.oSelectFolderControl.ClearAll(null, null);
					this.oConfig.InitialPath = this.oSelectFolderControl.LastSelectedPath;
					iDeskConfigManager.save(this.oConfig, Path.Combine(this.sDataFolder, @"Config\config.xml"), "YOUR_PASSWORD", true);
					this.createOrder();
					array = this.constructCatalog(strArray2, bitmapArray2);
					this.oSelectFolderControl.EnableContinue = true;
					this.startModule(array, bitmapArray2);
                }
				else
				{
					this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNeedSelectImage"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
				}
			}
			else
			{
				// With no saved album to reopen, this step only checks that some images are
				// selected and then moves to product selection. The order is built later in
				// SelectProduct_ClickButtonRight1.
				if (this.pathToLoadAlbum == string.Empty)
				{
					this.oSelectFolderControl.GetSelectedPathsAndBitmaps(ref strArray3, ref bitmapArray3);
                    
                    if (bitmapArray3.Length != 0)
                    {
                        this.oSelectFolderControl.StopLoading();
                        this.oSelectFolderControl.Hide();
                        this.oSelectProductControl.Show();
                    }
					else
					{
						this.oMessageBoxControl.ShowMessage(this.myForm, this.MyTranslator.Literal("MSGNeedSelectImage"), MessageType.Info, this.MyTranslator.Literal("accept"), null, null, null, null);
					}
					return;
				}
				this.oSelectFolderControl.GetSelectedPathsAndBitmaps(ref strArray2, ref bitmapArray2);
				this.oSelectFolderControl.StopLoading();
				// Reopening a saved album starts from an empty catalog, which a folder selection
				// with images replaces below.
				array = new Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[0];
				this.oAlbumControl.WorkPath = this.pathToLoadAlbum;
				this.oConfig.InitialPath = this.oSelectFolderControl.LastSelectedPath;
				try
				{
					// When a saved album is reopened, a failure while saving the config is ignored
					// so the album still opens.
					iDeskConfigManager.save(this.oConfig, Path.Combine(this.sDataFolder, @"Config\config.xml"), "YOUR_PASSWORD", true);
				}
				catch
				{
				}
				try
				{
					// order.xml is loaded first with the plain overload. If that throws, it is
					// loaded again with the extra string argument.
					this.myOrder = (fenvavik.OrderModel.Order) ConfigManager.Load(Path.Combine(this.pathToLoadAlbum, "order.xml"), typeof(fenvavik.OrderModel.Order));
				}
				catch
				{
					this.myOrder = (fenvavik.OrderModel.Order) ConfigManager.Load(Path.Combine(this.pathToLoadAlbum, "order.xml"), "LEXAMI", typeof(fenvavik.OrderModel.Order));
				}
				// The jobs of the loaded order are cleared, so the reopened album starts with no
				// jobs in the order.
				this.myOrder.NumberOfJobs = 0;
				this.myOrder.JobList = null;
				this.oAlbumControl.Order = this.myOrder;
				// The album definition is read from album.xml in the same saved folder and becomes
				// the current album.
				this.myAlbum = (fenvavik.ProductModel.Products.Album) ConfigManager.Load(Path.Combine(this.pathToLoadAlbum, "album.xml"), typeof(fenvavik.ProductModel.Products.Album));
				if (bitmapArray2.Length != 0)
				{
					this.oSelectFolderControl.EnableContinue = false;
					this.oSelectFolderControl.EnableContinue = true;
					this.oSelectProductControl.EnableContinue = false;
					this.oSelectProductControl.EnableGoBack = false;
					array = this.constructCatalog(strArray2, bitmapArray2);
                   

                    this.oSelectProductControl.EnableContinue = true;
					this.oSelectProductControl.EnableGoBack = true;
				}
				// The module starts with the saved album's order in place, even when no new images
				// were selected, and then all views are hidden.
				this.startModule(array, bitmapArray2);
				this.hideViews();
            }
        }

		private void SelectFolder_OnRight2Click(object sender, EventArgs e)
		{
			this.oSelectFolderControl.StopLoading();
			this.oSelectFolderControl.ClearAll(null, null);
			// Backing out of folder selection depends on which product lists are non-empty. With
			// no prints and at least one album, composition or gift, the promo is shown if a
			// dealer promo URL exists, otherwise module selection.
			if ((this.myPrints.Length == 0) && (((this.oCompList.Length > 0) || (this.oAlbumList.Length > 0)) || (this.oGiftList.Length > 0)))
			{
				if (this.myDealer.DealerPromoURL != "")
				{
					this.hideViews();
                    this.oPromoControl.show();
                }
                else
				{
                    this.oSelectModuleControl.Show();
				}
			}
			else if (((this.myPrints.Length > 0) && (this.oCompList.Length == 0)) && ((this.oAlbumList.Length == 0) && (this.oGiftList.Length == 0)))
			{
				if (this.myDealer.DealerPromoURL != "")
				{
					this.hideViews();
                    this.oPromoControl.show();
                }
                else
				{
					return;
				}
            }
            else
			{
				// In every other case, such as prints together with albums, the module selection
				// view is shown.
				this.oSelectModuleControl.Show();
			}
			this.oSelectFolderControl.Hide();
		}
	}
}
