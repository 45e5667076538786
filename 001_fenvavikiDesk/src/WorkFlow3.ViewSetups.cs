/*
 * Builds the controllers for the workflow's views (virtual TPV navigator, product selector, module
 * selector, picture-folder selector and cart) and fills the localization objects for them, for
 * disc burning and for order sending. Each load* method follows the same steps: it shows the
 * config path on the splash, deserializes an appearance object from an XML file under
 * sDataFolder\Config, and fills a new localization object with MyTranslator literals. It then
 * builds the controller into a shared field and subscribes this class's handlers to its events.
 * sDataFolder, oSplashControl, MyTranslator and oConfig must therefore be ready before any of
 * these methods runs. The product and module loaders also read and replace the shared oAlbumList,
 * oCompList and oGiftList arrays.
 */
using System;
using System.Collections;
using fenvavik.utils;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.PRBDManager.FolderStructs;
using fenvavik.PRBDManager.Products;
using fenvavik.Burning;
using fenvavik.Splash;
using fenvavik.EmbeddedNavigator;
using fenvavik.iDeskCart;
using fenvavik.iDeskSelectModule;
using fenvavik.iDeskSelectProduct;
using fenvavik.SelectFolder;
using fenvavik.utils.Database;
using fenvavik.utils.MultiLanguage;
using fenvavik.utils.SendOrder;
using fenvavik.utils.Image;

namespace fenvavik.iDesk {

    public partial class WorkFlow3 {

        #region Private
        #region Setups

        //VirtualTPV

        private void loadVirtualTPV() {
            // The appearance and localization objects stay local; only the finished controller
            // outlives the call, in the shared oVirtualTPVControl field.
            EmbeddedNavigatorAppearance oNavigatorAppearance;
            EmbeddedNavigatorLocalization oNavigatorLocalization;
            // Path.Combine appends the relative part to sDataFolder, so the file is read from
            // sDataFolder\Config\VirtualTPV\VirtualTPVConfig.xml; the backslashes in the literal
            // tie this layout to Windows separators.
            string personalViewFile = System.IO.Path.Combine(sDataFolder,@"Config\VirtualTPV\VirtualTPVConfig.xml");
            string imagesFolder = System.IO.Path.Combine(sDataFolder,"Img");

            // The splash text is set before the load, so if deserialization stalls or fails the
            // user sees which view file was being read.
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", personalViewFile));
            try{
                // ConfigManager.Load returns an object that is cast to the expected appearance
                // type; any exception here, including a failed cast, is caught just below.
                oNavigatorAppearance = (EmbeddedNavigatorAppearance)fenvavik.utils.ConfigManager.Load(personalViewFile, typeof(EmbeddedNavigatorAppearance));
            }catch{
                // The original exception is dropped and replaced by a translated message carrying
                // the file path, so callers learn only which view config could not be read.
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", personalViewFile));
            }
            oNavigatorLocalization = new EmbeddedNavigatorLocalization();
            // The return value is ignored because the method fills the passed object in place.
            loadNavigatorLanguage(oNavigatorLocalization);
            oVirtualTPVControl = new EmbeddedNavigatorControler(imagesFolder,oNavigatorAppearance,oNavigatorLocalization,10000);
            // Subscriptions are made after the constructor returns, so anything the controller
            // raises while it is being constructed reaches none of these handlers.
            oVirtualTPVControl.closing += new fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler.ClosingHandler(this.VirtualTPV_closing);
            oVirtualTPVControl.documentComplete += new fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler.DocumentCompleteHandler(this.VirtualTPV_documentComplete);
            oVirtualTPVControl.button1Clicked += new EventHandler(VirtualTPV_button1Clicked);
            oVirtualTPVControl.CancelarTPV += new EventHandler(oVirtualTPVControl_CancelarTPV);
        }


        /// <summary>
        /// Fills the navigator's two button captions in place and returns the same instance, so it
        /// works either as a statement or inside an expression.
        /// </summary>
        private EmbeddedNavigatorLocalization loadNavigatorLanguage(EmbeddedNavigatorLocalization oNavigatorLocalization) {
            oNavigatorLocalization.Button1Text = MyTranslator.Literal("prev");
            oNavigatorLocalization.Button2Text = MyTranslator.Literal("prev");
            return oNavigatorLocalization;
        }


        //SelectProduct
        private void loadSelectProduct(bool loaddata) {
            // Builds the product-selection controller; with loaddata false, no database access or
            // list replacement happens, and the tree is filled only by a later call to
            // LoadSelectProductData.
            iDeskSelectProductAppearance oSelectProductAppearance;
            iDeskSelectProductLocalization oSelectProductLocalization;
            // The same SelectProductConfig.xml path is rebuilt in LoadSelectProductData, where it
            // serves only the error message.
            string personalViewFile = System.IO.Path.Combine(sDataFolder,@"Config\SelectProduct\SelectProductConfig.xml");
            string imagesFolder = System.IO.Path.Combine(sDataFolder,"Img");

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", personalViewFile));
            try{
                oSelectProductAppearance = (iDeskSelectProductAppearance)fenvavik.utils.ConfigManager.Load(personalViewFile, typeof(iDeskSelectProductAppearance));
            }catch{
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", personalViewFile));
            }
            oSelectProductLocalization = new iDeskSelectProductLocalization();
            loadSelectProductLanguage(oSelectProductLocalization);
            // Argument order differs between controllers: here localization comes before
            // appearance, while the TPV, module and cart constructors take appearance first.
            oSelectProductControl = new iDeskSelectProductControler(imagesFolder, oSelectProductLocalization, oSelectProductAppearance);
            oSelectProductControl.ClickButtonRight1 += new EventHandler(SelectProduct_ClickButtonRight1);
            oSelectProductControl.ClickButtonRight2 += new EventHandler(SelectProduct_ClickButtonRight2);
            // Besides the two navigation buttons, tree selection changes are also routed back to
            // this workflow.
            oSelectProductControl.AfterSelectNode += new EventHandler(oSelectProductControl_AfterSelectNode);

            if(loaddata){
                LoadSelectProductData();
            }
        }

        /// <summary>
        /// Fills the product tree in one of two modes chosen by oConfig.Colecciones. On success it
        /// leaves oAlbumList, oCompList and oGiftList non-null (empty arrays where they were null)
        /// for later readers such as loadSelectModuleLanguage. It uses oSelectProductControl, so
        /// loadSelectProduct must have created it first.
        /// </summary>
        private void LoadSelectProductData() {
            // bd is the shared database handle; folder structures are read through it in both
            // branches.
            FolderStructControl oFolderStructsControl = new FolderStructControl(bd);
            string sSelectProductConfigPath = System.IO.Path.Combine(sDataFolder,@"Config\SelectProduct\SelectProductConfig.xml");

            try {

                // Without collections, the tree keeps fixed album, gift and composition nodes.
                // Each list that is null has its node removed and is replaced by an empty array,
                // while a present list is handed to the control.
                if (!oConfig.Colecciones) {
                    if (oAlbumList == null) {
                        oSelectProductControl.removeAlbumNode();
                        oAlbumList = new Album[0];
                    }else{
                        // Albums are shown together with the folder structure for the PRINTFROMPC
                        // work type.
                        oSelectProductControl.setAlbumList(oFolderStructsControl.getFolderStruct(enumWorkTypes.PRINTFROMPC), oAlbumList);
                    }
                    if (oGiftList != null) {
                        oSelectProductControl.setGiftList(oGiftList);
                    } else {
                        oSelectProductControl.removeGiftNode();
                        oGiftList = new Gift[0];
                    }
                    if (oCompList != null) {
                        oSelectProductControl.setCompositionList(oCompList);
                    } else {
                        oSelectProductControl.removeCompositionNode();
                        oCompList = new Composition[0];
                    }
                    // Expanding after all three nodes are settled shows only the nodes that
                    // survived removal.
                    oSelectProductControl.ExpandAll();
                }else {
                    // Collection mode drops all three fixed nodes and instead passes every folder
                    // structure, with per-language captions, to setColecciones together with the
                    // three product lists.
                    oSelectProductControl.removeAlbumNode();
                    oSelectProductControl.removeCompositionNode();
                    oSelectProductControl.removeGiftNode();
                    // folders is a shared field, so the array stored here is the one other members
                    // of the class see afterwards.
                    folders = oFolderStructsControl.findAllFolderStructs();
                    ObjectLangCode[] oFoldersLangCodes = null;
                    // Plain concatenation, unlike Path.Combine elsewhere, forms a valid path only
                    // when sDataFolder ends with a separator; if the file is absent, every folder
                    // ends up with an empty language table.
                    if (System.IO.File.Exists(sDataFolder + @"Catalogo\FolderStructsLangCodes.xml")) {
                        oFoldersLangCodes = (ObjectLangCode[])ConfigManager.Load(sDataFolder + @"Catalogo\FolderStructsLangCodes.xml", typeof(ObjectLangCode[]));
                    }
                    // For each folder, its current language is set to the translator's upper-cased
                    // code and a table keyed by upper-cased language code is built. Example: a
                    // folder with IdFolder 7 and entries (7, "es") and (7, "EN") gets keys "ES"
                    // and "EN", while entries for other ids are skipped. Every folder scans the
                    // whole entry list, so the cost is folders times entries.
                    for (int i = 0; i < folders.Length; i++) {
                        folders[i].LangCode = MyTranslator.SelectedLangCode.ToUpper();
                        // A fresh Hashtable per folder discards any table left from an earlier
                        // load of the same objects.
                        folders[i].LangsHash = new Hashtable();
                        if (oFoldersLangCodes != null) {
                            foreach (ObjectLangCode folderLangCode in oFoldersLangCodes) {
                                if (folderLangCode.IDObject == folders[i].IdFolder) {
                                    // Hashtable.Add throws ArgumentException when one folder has
                                    // two entries whose codes upper-case to the same key, such as
                                    // "es" and "ES"; the catch below turns that into the generic
                                    // view-load error.
                                    folders[i].LangsHash.Add(folderLangCode.LangCode.ToUpper(), folderLangCode);
                                }
                            }
                        }
                    }
                    // The three lists are normalised to empty arrays, so setColecciones and later
                    // readers receive arrays rather than null.
                    if (oCompList == null) {
                        oCompList = new Composition[0];
                    }
                    if (oGiftList == null) {
                        oGiftList = new Gift[0];
                    }
                    if (oAlbumList == null) {
                        oAlbumList = new Album[0];
                    }

                    // The lists may be empty here but are not null.
                    oSelectProductControl.setColecciones(folders, oAlbumList, oCompList, oGiftList);
                }
            }
            catch (Exception) {
                // Any failure in either branch, database or file access included, is reported as
                // the view-config error for SelectProductConfig.xml; the original exception is not
                // kept.
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", sSelectProductConfigPath));
            }
        }

        /// <summary>
        /// Copies translated captions into the given localization in place; the returned reference
        /// is the same object that was passed in.
        /// </summary>
        private iDeskSelectProductLocalization loadSelectProductLanguage(iDeskSelectProductLocalization oSelectProductLocalization) {
            oSelectProductLocalization.LocaleAlbumes = MyTranslator.Literal("SelectProductGenAlbum");
            oSelectProductLocalization.LocaleButtonRight1 = MyTranslator.Literal("next");
            oSelectProductLocalization.LocaleButtonRight2 = MyTranslator.Literal("prev");
            oSelectProductLocalization.LocaleCompositions = MyTranslator.Literal("SelectProductGenComposition");
            oSelectProductLocalization.LocaleDirectoryTree = MyTranslator.Literal("SelectProductGenProducts");
            oSelectProductLocalization.LocaleGifts = MyTranslator.Literal("SelectProductGenGift");
            oSelectProductLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oSelectProductLocalization.LocaleInfoPanelContent = MyTranslator.Literal("SelectProductGenSelectProduct");
            oSelectProductLocalization.LocaleInfoPanelTitle = MyTranslator.Literal("info");
            oSelectProductLocalization.LocaleTextPendingDownload = MyTranslator.Literal("SelectProductNoDownloadedTemplateMessage");
            oSelectProductLocalization.LocaleProductPreview = MyTranslator.Literal("SelectProductPreviewTitle");
            return oSelectProductLocalization;
        }

        /// <summary>
        /// Fills the web catalog manager's download-progress captions, form caption and
        /// cancel-button text in place, and returns the same object.
        /// </summary>
        private fenvavik.Catalog.WebCatalogManagerLocalization loadWebCatalogLanguage(fenvavik.Catalog.WebCatalogManagerLocalization oWebCatalogManagerLocalization) {
            oWebCatalogManagerLocalization.LocaleDescargando = MyTranslator.Literal("Descargando");
            oWebCatalogManagerLocalization.LocaleDownloadProgressText = MyTranslator.Literal("DownloadProgressText");
            oWebCatalogManagerLocalization.LocaleFormCaptionText = MyTranslator.Literal("FormCaptionText");
            oWebCatalogManagerLocalization.LocaleBtnCancel = MyTranslator.Literal("BtnCancel");

            return oWebCatalogManagerLocalization;
        }

        /// <summary>
        /// Creates a new module localization and fills it; its "others" caption depends on the
        /// current product lists through loadSelectModuleLanguage.
        /// </summary>
        private iDeskSelectModuleLocalization loadSelectModuleData() {
            iDeskSelectModuleLocalization oSelectModuleLocalization = new iDeskSelectModuleLocalization();

            loadSelectModuleLanguage(oSelectModuleLocalization);

            return oSelectModuleLocalization;
        }

        //SelectModule
        private void loadSelectModule(bool loaddata) {
            // Builds the module selector; loaddata decides whether captions are filled now (true)
            // or left at the defaults of a new localization object (false).
            iDeskSelectModuleAppearence oSelectModuleAppearance;
            string personalViewFile = System.IO.Path.Combine(sDataFolder,@"Config\SelectModule\iDeskSelectModule.xml");
            string imagesFolder = System.IO.Path.Combine(sDataFolder,"Img");

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", personalViewFile));
            try{
                oSelectModuleAppearance = (iDeskSelectModuleAppearence)fenvavik.utils.ConfigManager.Load(personalViewFile, typeof(iDeskSelectModuleAppearence));
            }catch{
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", personalViewFile));
            }
            // With loaddata false, the controller receives an unfilled localization, so its texts
            // are whatever that type holds after construction.
            iDeskSelectModuleLocalization oSelectModuleLocalization = null;
            if (loaddata){
                oSelectModuleLocalization = loadSelectModuleData();
            }else{
                oSelectModuleLocalization = new iDeskSelectModuleLocalization();
            }
            // This constructor takes appearance before localization, the reverse of the product
            // selector's order.
            oSelectModuleControl = new iDeskSelectModuleController(imagesFolder, oSelectModuleAppearance, oSelectModuleLocalization);
            // Seven handlers connect the module buttons, language changes and help requests to
            // this workflow.
            oSelectModuleControl.CopiasButtonClick += new EventHandler(this.SelectModuleControl_CopiasButtonClick);
            oSelectModuleControl.OthersButtonClick += new EventHandler(this.SelectModuleControl_OthersButtonClick);
            oSelectModuleControl.LangChanged += new OnLangChange(this.SelectModuleControl_LangChanged);
            oSelectModuleControl.OpenAlbumClick += new EventHandler(this.oSelectModuleControl_OpenAlbumClick);
            oSelectModuleControl.ViewOrdersClick += new EventHandler(this.oSelectModuleControl_ViewOrdersClick);
            oSelectModuleControl.ViewGoBackClick += new EventHandler(this.oSelectModuleControl_ViewGoBackClick);
            oSelectModuleControl.HelpClick+=new OnHelp(oSelectModuleControl_HelpClick);
            oSelectModuleControl.LanguageDescriptions = MyTranslator.AvailableLanguages;
            // Whether or not oConfig.Language holds a value, the selector's current language is
            // taken from MyTranslator.SelectedLangCode.
            if (oConfig.Language == "" || oConfig.Language == null) {
                oSelectModuleControl.CurrentLang = MyTranslator.SelectedLangCode;
            } else {
                oSelectModuleControl.CurrentLang = MyTranslator.SelectedLangCode;
            }
            // Null and an empty prints array are treated alike: either disables the copies button.
            if (myPrints == null || myPrints.Length == 0) {
                oSelectModuleControl.DisableCopias = true;
            }
        }

        /// <summary>
        /// A null argument is returned unchanged; otherwise captions are filled in place and the
        /// same instance is returned.
        /// </summary>
        private iDeskSelectModuleLocalization loadSelectModuleLanguage(iDeskSelectModuleLocalization oSelectModuleLocalization){

            if (oSelectModuleLocalization != null) {
                oSelectModuleLocalization.LocaleButtonCopias = MyTranslator.Literal("AskForCopies");

                // If any of the three lists is still null, the Length access throws, the empty
                // catch swallows it, and LocaleButtonOthers is not set here; the captions after
                // the catch are set either way.
                try {
                    // The "others" caption names the one product family that has entries. Example:
                    // 3 albums, 0 compositions and 0 gifts picks AskForAlbum. 3 albums plus 1
                    // gift, or all three empty, falls through to AskForOthers.
                    if (this.oAlbumList.Length > 0 && this.oCompList.Length == 0 && this.oGiftList.Length == 0) {
                        oSelectModuleLocalization.LocaleButtonOthers = MyTranslator.Literal("AskForAlbum");
                    }else if (this.oAlbumList.Length == 0 && this.oCompList.Length > 0 && this.oGiftList.Length == 0) {
                        oSelectModuleLocalization.LocaleButtonOthers = MyTranslator.Literal("AskForComposition");
                    }else if (this.oAlbumList.Length == 0 && this.oCompList.Length == 0 && this.oGiftList.Length > 0) {
                        oSelectModuleLocalization.LocaleButtonOthers = MyTranslator.Literal("AskForGift");
                    }else {
                        oSelectModuleLocalization.LocaleButtonOthers = MyTranslator.Literal("AskForOthers");
                    }
                }catch {}
                oSelectModuleLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
                oSelectModuleLocalization.LocaleLanguageSelection = MyTranslator.Literal("LanguageSelection");
                oSelectModuleLocalization.LocaleButtonLoadAlbum = MyTranslator.Literal("AskForLoadAlbum");
                oSelectModuleLocalization.LocaleButtonLoadOrders = MyTranslator.Literal("AskForLoadOrders");
                oSelectModuleLocalization.LocaleButtonGoBack = MyTranslator.Literal("AskForGoBack");
                oSelectModuleLocalization.LocaleNewOrder = MyTranslator.Literal("SelectModule_NewOrder");
                oSelectModuleLocalization.LocaleInfo_NewCopies = MyTranslator.Literal("SelectModule_NewCopies");
                oSelectModuleLocalization.LocaleInfo_NewCoposition = MyTranslator.Literal("SelectModule_NewCoposition");
                oSelectModuleLocalization.LocaleInfo_OpenOrder = MyTranslator.Literal("SelectModule_OpenOrder");
                oSelectModuleLocalization.LocaleInfo_BrowseOrders = MyTranslator.Literal("SelectModule_BrowseOrders");
                oSelectModuleLocalization.LocaleInfo_GoBack = MyTranslator.Literal("SelectModule_GoBack");
                oSelectModuleLocalization.LocaleInfo_SelectModule = MyTranslator.Literal("SelectModule_SelectModule");
            }

            return oSelectModuleLocalization;
        }
        //SelectFolder

        private void loadSelectFolder() {
            // Builds the picture selector and, along the way, creates and fills the shared
            // ftpSendLocalization field.
            SelectFolderAppearance oSelectFolderAppearance;
            SelectFolderLocalization oSelectFolderLocalization;
            string personalViewFile = System.IO.Path.Combine(sDataFolder,@"Config\SelectFolder\SelectFolder.xml");
            string imagesFolder = System.IO.Path.Combine(sDataFolder,"Img");
            string codecFolder = System.IO.Path.Combine(sDataFolder,"Codecs");
            

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", personalViewFile));

            try{
                oSelectFolderAppearance = (SelectFolderAppearance)fenvavik.utils.ConfigManager.Load(personalViewFile, typeof(SelectFolderAppearance));
            }catch{
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", personalViewFile));
            }
            oSelectFolderLocalization = new SelectFolderLocalization();
            // ftpSendLocalization is a field, so each call to loadSelectFolder replaces it with a
            // newly translated instance.
            ftpSendLocalization = new SendOrderLocalization();
            loadSelectFolderLanguage(oSelectFolderLocalization);
            loadFtpSendLanguage(ftpSendLocalization);
            // The controller uses selection mode ALL, accepts only the extensions in
            // IDESK_IMAGES_EXTENSIONS_ALLOWED, and shares this class's imgProc.
            oSelectFolderControl = new SelectFolderController(imagesFolder,this.imgProc,oSelectFolderLocalization,oSelectFolderAppearance, SelectPicturesSelectionMode.ALL,IDESK_IMAGES_EXTENSIONS_ALLOWED);
            // Directory.Exists also returns false for a null or empty path, so an unset
            // InitialPath takes the same fallback to the user's My Pictures folder as a missing
            // one.
            if (System.IO.Directory.Exists(oConfig.InitialPath)) {
                    oSelectFolderControl.InitialPath = oConfig.InitialPath;
            } else {
                oSelectFolderControl.InitialPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                oConfig.InitialPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                // The fallback is written back to sDataFolder\Config\config.xml, so later starts
                // find an existing InitialPath and skip this branch.
                iDeskConfigManager.save(oConfig, System.IO.Path.Combine(this.sDataFolder,@"Config\config.xml"), "YOUR_PASSWORD", true);
            }

            oSelectFolderControl.OnRight1Click += new EventHandler(SelectFolder_OnRight1Click);
            oSelectFolderControl.OnRight2Click += new EventHandler(SelectFolder_OnRight2Click);
        }

        /// <summary>
        /// Fills the picture selector's captions in place, including the messages shown when all or
        /// some chosen images are invalid.
        /// </summary>
        private SelectFolderLocalization loadSelectFolderLanguage(SelectFolderLocalization oSelectFolderLocalization) {
            oSelectFolderLocalization.LocaleButtonLeft1 = MyTranslator.Literal("allPictures");
            oSelectFolderLocalization.LocaleButtonLeft2 = MyTranslator.Literal("nonePictures");
            oSelectFolderLocalization.LocaleButtonLeft3 = MyTranslator.Literal("noneAcumulatedPictures");
            oSelectFolderLocalization.LocaleButtonRight1 = MyTranslator.Literal("next");
            oSelectFolderLocalization.LocaleButtonRight2 = MyTranslator.Literal("prev");
            oSelectFolderLocalization.LocaleDesktop = MyTranslator.Literal("SelectFolderGenDesktop");
            oSelectFolderLocalization.LocaleDirectoryTree = MyTranslator.Literal("SelectFolderGenSelectPictures");
            oSelectFolderLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oSelectFolderLocalization.LocaleInfoPanelContent = MyTranslator.Literal("SelectFolderGenSelectInfo");
            oSelectFolderLocalization.LocaleInfoPanelTitle = MyTranslator.Literal("info");
            oSelectFolderLocalization.LocaleMyPC = MyTranslator.Literal("SelectFolderGenMyPC");
            oSelectFolderLocalization.LocaleSelectedPictures = MyTranslator.Literal("SelectFolderGenSelectedPictures");
            oSelectFolderLocalization.LocaleWindowTitle = MyTranslator.Literal("SelectFolderGenWindowTitle");
            oSelectFolderLocalization.LocaleCargando = MyTranslator.Literal("SelectFolderCargando");
            oSelectFolderLocalization.LocaleMyDocuments = MyTranslator.Literal("SelectFolderGenMyDocuments");
            oSelectFolderLocalization.LocalePanelInfoTitle = MyTranslator.Literal("SelectFolderPanelInfoTitle");
            oSelectFolderLocalization.LocalePanelSelectedImagesTitle = MyTranslator.Literal("SelectFolderPanelSelectedImagesTitle");
            oSelectFolderLocalization.LocalePanelCurrentImagesTitle = MyTranslator.Literal("SelectFolderPanelCurrentImagesTitle");
            oSelectFolderLocalization.LocalePanelBorwseImagesTitle = MyTranslator.Literal("SelectFolderPanelBorwseImagesTitle");
            oSelectFolderLocalization.LocaleAllImagesInvalid = MyTranslator.Literal("SelectFolderAllImagesInvalid");
            oSelectFolderLocalization.LocaleAnyImagesInvalid = MyTranslator.Literal("SelectFolderAnyImagesInvalid");
            return oSelectFolderLocalization;
        }

        //Cart
        private void loadCart() {
            // Builds the cart view; loadCartLanguage reads oConfig.UseWebService, so oConfig must
            // already be loaded.
            iDeskCartAppearance oCartAppearance;
            iDeskCartLocalization oCartLocalization;
            string personalViewFile = System.IO.Path.Combine(sDataFolder,@"Config\Cart\Cart.xml");
            string imagesFolder = System.IO.Path.Combine(sDataFolder,"Img");

            // If Cart.xml cannot be read, the method throws before the controller is built or
            // wired, and oCartControl keeps its previous value.
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", personalViewFile));
            try{
                oCartAppearance = (iDeskCartAppearance)fenvavik.utils.ConfigManager.Load(personalViewFile, typeof(iDeskCartAppearance));
            }catch{
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", personalViewFile));
            }
            oCartLocalization = new iDeskCartLocalization();
            loadCartLanguage(oCartLocalization);
            oCartControl = new iDeskCartControler(imagesFolder,oCartAppearance,oCartLocalization);
            oCartControl.ButtonRight1Click+=new EventHandler(Cart_ButtonRight1Click);
            oCartControl.ButtonRight2Click+=new EventHandler(Cart_ButtonRight2Click);
            // The login check uses its own delegate type, OnCheckLogPass, unlike the EventHandler
            // button events.
            oCartControl.CheckLoginPassword+=new OnCheckLogPass(Cart_CheckLoginPassword);
        }

        /// <summary>
        /// Fills the disc-burning localization in place from the Burn* literals plus the
        /// RolloInicialCD literal, and returns the same object.
        /// </summary>
        private fenvavik.Burning.BurnFoldersLocalization loadCDLanguage(fenvavik.Burning.BurnFoldersLocalization locale){
            locale.LocaleWaiting = MyTranslator.Literal("BurnWaiting");
            locale.LocaleCancel = MyTranslator.Literal("BurnCancel");
            locale.LocaleInsertBlank = MyTranslator.Literal("BurnInsertBlank");
            locale.LocaleInsert = MyTranslator.Literal("BurnInsert");
            locale.LocaleNoBlank = MyTranslator.Literal("BurnNoBlank");
            locale.LocaleIncorrectDisk = MyTranslator.Literal("BurnIncorrectDisk");
            locale.LocaleNoDisk = MyTranslator.Literal("BurnNoDisk");
            locale.LocaleBurnOptions = MyTranslator.Literal("BurnOptions");
            locale.LocaleDeleteAfterBurn = MyTranslator.Literal("BurnDeleteAfterBurn");
            locale.LocaleCheckData = MyTranslator.Literal("BurnCheckData");
            locale.LocaleBurn = MyTranslator.Literal("BurnBurn");
            locale.LocaleSelectUnit = MyTranslator.Literal("BurnSelectUnit");
            locale.LocaleDiskType = MyTranslator.Literal("BurnDiskType");
            locale.LocaleWillBurn = MyTranslator.Literal("BurnLocaleWillBurn");
            locale.LocaleBurnProgress = MyTranslator.Literal("BurnBurnProgress");
            locale.LocaleCreatingCompilation = MyTranslator.Literal("BurnCreatingCompilation");
            locale.LocaleBurning = MyTranslator.Literal("BurnBurning");
            locale.LocaleErrorWhileBurning = MyTranslator.Literal("BurnErrorWhileBurning");
            locale.LocaleErrorWhileBurning2 = MyTranslator.Literal("BurnErrorWhileBurning2");
            locale.LocaleErrorWhileBurning3 = MyTranslator.Literal("BurnErrorWhileBurning3");
            locale.LocaleCorrectFiles = MyTranslator.Literal("BurnCorrectFiles");
            locale.LocaleDeletingFiles = MyTranslator.Literal("BurnDeletingFiles");
            locale.LocaleErrorWhileCheck = MyTranslator.Literal("BurnErrorWhileCheck");
            locale.LocaleBurnOK = MyTranslator.Literal("BurnBurnOK");
            locale.LocaleBurnFolder = MyTranslator.Literal("BurnBurnFolder");
            locale.LocaleCheckingProgress = MyTranslator.Literal("BurnCheckingProgress");
            locale.LocaleDeletedProgress = MyTranslator.Literal("BurnDeleted");
            locale.LocaleFinalize = MyTranslator.Literal("BurnFinalize");
            locale.LocaleNoBurners = MyTranslator.Literal("BurnNoBurners");
            locale.LocaleTooBigForCD = MyTranslator.Literal("BurnTooBigForCD");
            locale.LocaleTooBigForDVD = MyTranslator.Literal("BurnTooBigForDVD");
            locale.LocaleRolloInicial = MyTranslator.Literal("RolloInicialCD");
            locale.LocaleGroupGrabar = MyTranslator.Literal("BurnBurningGroup");
            return locale;
        }
        /// <summary>
        /// Fills the order-sending captions in place; loadSelectFolder calls it on the shared
        /// ftpSendLocalization.
        /// </summary>
        private SendOrderLocalization loadFtpSendLanguage(SendOrderLocalization ftpSendLocalization) {
                ftpSendLocalization.LocaleSendOrderEnvio = MyTranslator.Literal("SendOrderEnvio");
                ftpSendLocalization.LocaleSendOrderHistorial = MyTranslator.Literal("SendOrderHistorial");
                ftpSendLocalization.LocaleSendOrderProceso = MyTranslator.Literal("SendOrderProceso");
                ftpSendLocalization.LocaleSendOrderInProcessOrder = MyTranslator.Literal("SendOrderInProcessOrder");
                ftpSendLocalization.LocaleSendOrderFilesToSend = MyTranslator.Literal("SendOrderFilesToSend");
                ftpSendLocalization.LocaleSendOrderFilesSended = MyTranslator.Literal("SendOrderFilesSended");
                ftpSendLocalization.LocaleSendOrderState = MyTranslator.Literal("SendOrderState");
                ftpSendLocalization.LocaleSendOrderGroupTitle = MyTranslator.Literal("SendOrderGroupTitle");
                ftpSendLocalization.LocaleSendOrderName = MyTranslator.Literal("SendOrderName");
                ftpSendLocalization.LocaleSendOrderSize = MyTranslator.Literal("SendOrderSize");
                ftpSendLocalization.LocaleSendOrderBytes = MyTranslator.Literal("SendOrderBytes");
                ftpSendLocalization.LocaleSendOrderProgress = MyTranslator.Literal("SendOrderProgress");
                ftpSendLocalization.LocaleSendOrderRetries = MyTranslator.Literal("SendOrderRetries");
                ftpSendLocalization.LocaleSendOrderOrigen = MyTranslator.Literal("SendOrderOrigen");
                ftpSendLocalization.LocaleSendOrderOrder = MyTranslator.Literal("SendOrderOrder");
                ftpSendLocalization.LocaleSendOrderFiles = MyTranslator.Literal("SendOrderFiles");
                ftpSendLocalization.LocaleSendOrderReprocess = MyTranslator.Literal("SendOrderReprocess");
                ftpSendLocalization.LocaleSendOrderTitle = MyTranslator.Literal("SendOrderTitle");
                ftpSendLocalization.LocaleSendOrderError1 = MyTranslator.Literal("SendOrderError1");
                ftpSendLocalization.LocaleSendOrderError2 = MyTranslator.Literal("SendOrderError2");
                ftpSendLocalization.LocaleSendOrderError3 = MyTranslator.Literal("SendOrderError3");
                ftpSendLocalization.LocaleSendOrderQuestion = MyTranslator.Literal("SendOrderQuestion");
                ftpSendLocalization.LocaleSendOrderSended = MyTranslator.Literal("SendOrderSended");
                ftpSendLocalization.LocaleSendOrderPending = MyTranslator.Literal("SendOrderPending");
            return ftpSendLocalization;
        }
        /// <summary>
        /// Copies the customer, billing, delivery and payment captions in place; only the second
        /// right button depends on configuration.
        /// </summary>
        private iDeskCartLocalization loadCartLanguage(iDeskCartLocalization oCartLocalization){
            oCartLocalization.LocaleAddress = MyTranslator.Literal("CartGenAddress");
            oCartLocalization.LocaleButtonRight1 = MyTranslator.Literal("next");
            // Without the web service, the second right button reads "cancel"; with it, "prev".
            if (!oConfig.UseWebService) {
                oCartLocalization.LocaleButtonRight2 = MyTranslator.Literal("cancel");
            }else {
                oCartLocalization.LocaleButtonRight2 = MyTranslator.Literal("prev");
            }
            oCartLocalization.LocaleCheck = MyTranslator.Literal("CartGenCheck");
            oCartLocalization.LocaleCity = MyTranslator.Literal("CartGenCity");
            oCartLocalization.LocaleCountry = MyTranslator.Literal("CartGenCountry");
            oCartLocalization.LocaleDeliveryMethodPattern = MyTranslator.Literal("CartGenDeliveryMethodPattern");
            oCartLocalization.LocaleEmail = MyTranslator.Literal("CartGenEmail");
            oCartLocalization.LocaleEmpresa = MyTranslator.Literal("CartGenEmpresa");
            oCartLocalization.LocaleEntrega = MyTranslator.Literal("CartGenEntrega");
            oCartLocalization.LocaleFirstName = MyTranslator.Literal("CartGenFirstName");
            oCartLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oCartLocalization.LocaleIntroducirDatosFacturacionDiferentes = MyTranslator.Literal("CartGenIntroducirDatosFacturacionDiferentes");
            oCartLocalization.LocaleLastName = MyTranslator.Literal("CartGenLastName");
            oCartLocalization.LocaleLeftPanelDatosContent = MyTranslator.Literal("CartGenPanelDatosContent");
            oCartLocalization.LocaleLeftPanelDatosTitle = MyTranslator.Literal("CartGenPanelDatosTitle");
            oCartLocalization.LocaleLeftPanelFormaEnvioContent = MyTranslator.Literal("CartGenPanelFormaEnvioContent");
            oCartLocalization.LocaleLeftPanelFormaEnvioTitle = MyTranslator.Literal("CartGenFormaEnvioTitle");
            oCartLocalization.LocaleLeftPanelFormaPagoContent = MyTranslator.Literal("CartGenFormaPagoContent");
            oCartLocalization.LocaleLeftPanelFormaPagoTitle = MyTranslator.Literal("CartGenFormaPagoTitle");
            oCartLocalization.LocaleMobile = MyTranslator.Literal("CartGenMobile");
            oCartLocalization.LocaleNIF = MyTranslator.Literal("CartGenNIF");
            oCartLocalization.LocalePass = MyTranslator.Literal("CartGenPass");
            oCartLocalization.LocalePestañaDatosClienteTitle = MyTranslator.Literal("CartGenPestañaDatosClienteTitle");
            oCartLocalization.LocalePestañaDatosFacturación = MyTranslator.Literal("CartGenPestañaDatosFacturación");
            oCartLocalization.LocalePestañaDatosFormaDeEntrega = MyTranslator.Literal("CartGenPestañaDatosFormaDeEntrega");
            oCartLocalization.LocalePestañaDatosFormaDePago = MyTranslator.Literal("CartGenPestañaDatosFormaDePago");
            oCartLocalization.LocalePickPoint = MyTranslator.Literal("CartGenPickPoint");
            oCartLocalization.LocalePickPointPattern = MyTranslator.Literal("CartGenPickPointPattern");
            oCartLocalization.LocalePostalCode = MyTranslator.Literal("CartGenPostalCode");
            oCartLocalization.LocaleProvince = MyTranslator.Literal("CartGenProvince");
            oCartLocalization.LocaleRecogida = MyTranslator.Literal("CartGenRecogida");
            oCartLocalization.LocaleTelephoneNumber = MyTranslator.Literal("CartGenTelephoneNumber");
            oCartLocalization.LocaleUser = MyTranslator.Literal("CartGenUser");
            oCartLocalization.LocaleIntroducirDatosFacturacionDiferentes = MyTranslator.Literal("CartGenIntroducirDatosFacturacionDiferentes");
            oCartLocalization.LocaleOtraDireccionEntrega = MyTranslator.Literal("CartGenOtraDireccionDeEntrega");
            // The pick-point cost caption takes a Summary literal rather than a CartGen one.
            oCartLocalization.LocalePickPointCostDescription = MyTranslator.Literal("SummaryPickPointCostDescription");
            return oCartLocalization;
        }
        #endregion

        #endregion
    }
}
