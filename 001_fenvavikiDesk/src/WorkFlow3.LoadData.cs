/*
 * Loads the data the kiosk workflow needs at startup and prepares several of its screens. Retail,
 * delivery-method, payment-method and pick-point data come from the order web service and are
 * saved to the local database when the web service is enabled and internet is available; otherwise
 * they are read from the database. The product catalog path builds a WebCatalogManager into
 * myCatalog, then a download form that uses it. When that download ends, or straight away when
 * offline, the print, album, gift and composition lists are refreshed from the database with full
 * paths and language data. The file also builds the more-products and order-output controllers,
 * checks the program version with the updater service and checks that required folders exist. All
 * of this shares oConfig, bd, sDataFolder, oSplashControl and the productsLoad flag, and
 * loadProductsCatalog must run before LoadCatalogForm, which must run before LoadCatalogData.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using fenvavik.Catalog;
using fenvavik.iDeskAlbum;
using fenvavik.iDeskCart;
using fenvavik.iDeskMoreProducts;
using fenvavik.iDeskOrderOutput;
using fenvavik.iDeskPrint;
using fenvavik.iDeskPrintProduct;
using fenvavik.iDeskSelectModule;
using fenvavik.iDeskSelectProduct;
using fenvavik.iDeskSummary;
using fenvavik.OrderModel;
using fenvavik.OrderWebServices;
using fenvavik.ProductModel.Products;
using fenvavik.Splash;
using fenvavik.utils;
using fenvavik.utils.CheckRequeriments.Objects;
using fenvavik.utils.Database;
using fenvavik.utils.MultiLanguage;
using fenvavik.UpdaterWebServices;
using fenvavik.UpdaterWebServices.UpdaterService;

namespace fenvavik.iDesk
{
	/// <summary>
	/// Inicializa las variables usadas en el iDesk.
	/// </summary>
    public partial class WorkFlow3
    {
		#region Public Methods

		/// <summary>
		/// Carga los datos del Retailer.
		/// </summary>
		/// <param name="bActivationKey">Indica si se carga desde la Clave de activación del Retailer o no.</param>
		private void loadRetailData(bool bActivationKey)
        {
			// The splash text is only updated for a normal load; a load driven by the activation
			// key leaves the splash message as it was.
			if (bActivationKey==false)
			{
				oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] {"Retail"}));
			}

			fenvavik.OrderWebServices.OrderWebServices myOrderServices;
			// The remote path needs both the configuration switch and the bInternet flag. Without
			// them the method falls back to the local lookup, but only when UseRetailKey is set;
			// if neither holds, myRetail keeps whatever value it already had.
			if (oConfig.UseWebService && this.bInternet)
            {
                try
                {
					myOrderServices = new fenvavik.OrderWebServices.OrderWebServices( oConfig.OrderServicesUrl );
					// The dealer id is cast to int for this service call, while the other service
					// calls in this file cast it to uint.
					myRetail = myOrderServices.getRetailByDealerID(oConfig.RetailKey, (int) oConfig.DealerId);
                }
                catch
                {
                    // Any failure, whether building the client or calling it, is replaced by a
                    // translated message naming the service function and this method, so the
                    // original exception detail does not reach the caller.
                    throw new Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", new object[] { "getRetailByDealerID", "loadRetailData" }));
                }

                try
                {
                    ODBDManager.Retails.RetailControl retailControl = new ODBDManager.Retails.RetailControl(bd);
                    // Stores the fetched retail in the local database so later offline runs can
                    // find it; myRetail is passed by ref, so the call is able to replace the
                    // object the field holds.
                    retailControl.insertAccess(ref myRetail, false);
                }
                catch
                {
                    throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] { "Retail" }));
                }
			}
			else if (oConfig.UseRetailKey)
			{
				try
				{
					ODBDManager.Retails.RetailControl retailControl=new ODBDManager.Retails.RetailControl(bd);
					// Offline or web service disabled: the retail is read from the local database
					// using the configured retail key.
					myRetail=retailControl.findRetailByID(oConfig.RetailKey);
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"Retail"}));
				}
			}
		}

		/// <summary>
		/// Carga los métodos de entrega.
		/// </summary>
		private void loadDeliveryMethodData()
		{
			fenvavik.OrderWebServices.OrderWebServices myWebService;
			// Starts as null so the catch blocks below can tell that no data arrived.
			fenvavik.OrderModel.DeliveryMethod[] myDeliveryMethods = null;

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] {"DeliveryMethods"}));

			if (oConfig.UseWebService && this.bInternet)
			{
				try
				{
					myWebService = new fenvavik.OrderWebServices.OrderWebServices( oConfig.OrderServicesUrl );
					// When this call fails, the array is never assigned and stays null, so the
					// catch returns quietly and startup goes on without delivery methods.
					myDeliveryMethods = myWebService.getDealerSoftDeliveryMethod((uint) oConfig.DealerId);
				}
				catch
				{
                    // Si no hay métodos de entrega no se cargan pero se permite el acceso
                    // a la applicación.
                    if (myDeliveryMethods == null)
                    {
                        return;
                    }
					throw new Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", new object[] {"getDealerSoftDeliveryMethod", "loadDeliveryMethodData"}));
				}

				try
				{
                    // A null result from the service is treated as having no delivery methods:
                    // nothing is saved and no error is raised.
                    if (myDeliveryMethods != null)
                    {
                        fenvavik.OrderManager.DealerManager.saveDeliveryMethod(myDeliveryMethods, bd);
                    }
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"DeliveryMethods"}));
				}
			}
			else
			{
				try
				{
					ODBDManager.DeliveryMethods.DeliveryMethodControl myDeliveryMethodControl = new ODBDManager.DeliveryMethods.DeliveryMethodControl(bd);
					// The local lookup follows the same rule as the remote one: a failed read
					// leaves the array null and the method simply returns.
					myDeliveryMethods=myDeliveryMethodControl.findDeliveryMethodsByDealerID(oConfig.DealerId);
				}
				catch
				{
                    // Si no hay métodos de entrega no se cargan pero se permite el acceso
                    // a la applicación.
                    if (myDeliveryMethods == null)
                    {
                        return;
                    }
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"DeliveryMethods"}));
				}
			}
		}

		/// <summary>
		/// Carga los métodos de pago.
		/// </summary>
		private void loadPaymentMethodData()
		{
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] {"PaymentMethods"}));

			fenvavik.OrderWebServices.OrderWebServices myWebService;
			fenvavik.OrderModel.PaymentMethod[] myPaymentMethod;

			// Unlike delivery methods, payment methods are required. A failure in either the
			// service call or the save stops the load with a translated error.
			if (oConfig.UseWebService && this.bInternet)
			{
				try
				{
					myWebService = new fenvavik.OrderWebServices.OrderWebServices( oConfig.OrderServicesUrl );
					myPaymentMethod = myWebService.getDealerSoftPaymentMethod((uint) oConfig.DealerId);
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", new object[] {"getDealerSoftPaymentMethod", "loadPaymentMethodData"}));
				}

				try
				{
					// Whatever the service returned is handed to the dealer manager to be written
					// into the local database; there is no null check here as there is for
					// delivery methods.
					fenvavik.OrderManager.DealerManager.savePaymentMethod(myPaymentMethod, bd);
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"PaymentMethods"}));
				}
			}
			else
			{
				try
				{
					ODBDManager.PaymentMethods.PaymentMethodControl myPaymentMethodControl = new ODBDManager.PaymentMethods.PaymentMethodControl(bd);
					myPaymentMethod=myPaymentMethodControl.findPaymentMethodsByDealerID(oConfig.DealerId);
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"PaymentMethods"}));
				}
			}
		}

		/// <summary>
		/// Carga los puntos de entrega.
		/// </summary>
		private void loadPickPointData()
		{
			fenvavik.OrderWebServices.OrderWebServices myWebService;
			fenvavik.OrderModel.PickPoint[] myPickPoint = null;

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] {"PickPoints"}));

			// The remote branch throws on any failure, while the local branch below returns
			// quietly when the read fails, leaving the load without pick points.
			if (oConfig.UseWebService && this.bInternet)
			{
				try
				{
					myWebService = new fenvavik.OrderWebServices.OrderWebServices( oConfig.OrderServicesUrl );
					myPickPoint = myWebService.getDealerSoftPickPoint((uint) oConfig.DealerId);
				}
				catch (System.Exception e)
				{
					throw new Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", new object[] {"getDealerSoftPickPoint", "loadPickPointData"}));
				}

				try
				{
					fenvavik.OrderManager.DealerManager.savePickPoint(myPickPoint, bd);
				}
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"PickPoints"}));
				}
			}
			else
			{
				try
				{
					ODBDManager.PickPoints.PickPointControl myPickPointControl = new ODBDManager.PickPoints.PickPointControl(bd);
					myPickPoint=myPickPointControl.findPickPointsByDealerID(oConfig.DealerId);
				}
				catch
				{
                    if (myPickPoint == null)
                    {
                        return;
                    }
					throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"PickPoints"}));
				}
			}
		}

        /// <summary>
        /// Descarga los catálogos.
        /// </summary>
        private void doLoadCatalog()
        {
            // Builds the download form first, because LoadCatalogData shows that form. Exceptions
            // from either step are swallowed so that a catalog problem never stops the workflow.
            try
            {
                LoadCatalogForm();

                LoadCatalogData();

            }
            catch
            {
            }
            finally
            {
                // Set in finally so that the products-loaded flag ends up true whether the catalog
                // steps succeeded or not.
                this.productsLoad = true;
            }
        }

        /// <summary>
        /// Descarga los productos y actualiza la BD.
        /// </summary>
        private void LoadCatalogData()
        {
            try
            {
                // Cleared while the catalog is being refreshed so that other code can see that
                // loading is still in progress.
                productsLoad = false;
                // Checks connectivity again at this point rather than relying on the bInternet
                // flag captured earlier.
                bool checkInternet = new CheckInternet().checkInternet();

                if (oConfig.UseWebService && checkInternet)
                {
                    // Modal call: it blocks until the download form closes. The database refresh
                    // for a successful download is done by the CatalogDownloadEnd handler, not
                    // here.
                    downloadCatalogForm.ShowDialog();
                    // After an error or a cancel, the catalog manager is asked to mark the product
                    // tables for a later update instead of refreshing them now.
                    if (downloadCatalogForm.DownloadOK == false)
                    {
                        // O ha habido un error o se ha dado a cancelar
                        this.myCatalog.setProductsBDToUpdate();
                    }
                }
                else
                {
                    // Offline or web service disabled: the products already in the local database
                    // are used as they are.
                    productsLoad = true;
                    try
                    {
                        doUpdateDBProducts();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // In finally, so the product selection screen is shown even when the
                        // database refresh throws.
                        showSelectProduct();
                    }

                }
            }
            catch
            {
            }
            finally
            {
                this.productsLoad = true;
            }
        }

        /// <summary>
        /// Ha acabado de descargar los productos.
        /// </summary>
        void downloadCatalogForm_CatalogDownloadEnd()
        {
            // Raised by the download form wired up in LoadCatalogForm. It marks products as loaded
            // and then rebuilds the in-memory product lists from the updated database.
            productsLoad = true;
            // Actualiza la base de datos con los catálogos descargados.
            doUpdateDBProducts();

            // Moves to product selection only while the module selection screen is visible, so a
            // download that finishes during any other screen does not change the current view.
            if (oSelectModuleControl.Visible == true )
            {
                 showSelectProduct();
            }
        }

        /// <summary>
        /// Crea el formulario de descarga de los productos.
        /// </summary>
        private void LoadCatalogForm()
        {
            // Needs myCatalog to already exist, which means loadProductsCatalog must have run; the
            // appearance passed in may be null.
            iDeskDownloadCatalogLocalization locale = LoadCatalogFormLocalization();
            DownloadCatalogAppearance appearance = LoadCatalogFormAppearance();
            downloadCatalogForm = new iDeskDownloadCatalog(myCatalog, locale, appearance, Path.Combine(this.sDataFolder, @"Img\DownloadCatalog"));
            // Subscribes the end-of-download handler, which is the only place where a successful
            // download leads to doUpdateDBProducts.
            downloadCatalogForm.CatalogDownloadEnd += new iDeskDownloadCatalog.delegateCatalogDownloadEnd(downloadCatalogForm_CatalogDownloadEnd);
        }

        /// <summary>
        /// Fills every caption of the download form from the translator. All keys share the
        /// DowloadCatatalog_ prefix, including two headers for the download log.
        /// </summary>
        private iDeskDownloadCatalogLocalization LoadCatalogFormLocalization()
        {
            iDeskDownloadCatalogLocalization locale = new iDeskDownloadCatalogLocalization();
            locale.localeFormTitle = MyTranslator.Literal("DowloadCatatalog_FormTitle");
            locale.localeAlbumTitle = MyTranslator.Literal("DowloadCatatalog_AlbumTitle");
            locale.localePrintTitle = MyTranslator.Literal("DowloadCatatalog_PrintTitle");
            locale.localeGiftTitle = MyTranslator.Literal("DowloadCatatalog_GiftTitle");
            locale.localeCompositionTitle = MyTranslator.Literal("DowloadCatatalog_CompositionTitle");
            locale.localeUnknown = MyTranslator.Literal("DowloadCatatalog_Unknown");
            locale.localeProduct = MyTranslator.Literal("DowloadCatatalog_Product");
            locale.localeUpdating = MyTranslator.Literal("DowloadCatatalog_Updating");
            locale.localeContinue = MyTranslator.Literal("DowloadCatatalog_Continue");
            locale.localeProgressProduct = MyTranslator.Literal("DowloadCatatalog_ProgressProduct");
            locale.localeProgressDownload = MyTranslator.Literal("DowloadCatatalog_ProgressDownload");
            locale.localeInit = MyTranslator.Literal("DowloadCatatalog_Init");
            locale.localeMessageNoConnection = MyTranslator.Literal("DowloadCatatalog_MessageNoConnection");
            locale.localeCaptionNoConnection = MyTranslator.Literal("DowloadCatatalog_CaptionNoConnection");
            locale.localeShowProgress = MyTranslator.Literal("DowloadCatatalog_ShowProgress");
            locale.localeShowLog = MyTranslator.Literal("DowloadCatatalog_ShowLog");
            locale.localeMessageDownloadError = MyTranslator.Literal("DowloadCatatalog_MessageDownloadError");
            // LOG.
            locale.localeLogHeaderOK = MyTranslator.Literal("DowloadCatatalog_LogHeaderOK");
            locale.localeLogHeaderName = MyTranslator.Literal("DowloadCatatalog_LogHeaderName");
            return locale;
        }

        /// <summary>
        /// Returns null when the appearance XML or the image folder is missing, or when loading the
        /// XML throws, so the form is then built without a custom appearance.
        /// </summary>
        private DownloadCatalogAppearance LoadCatalogFormAppearance()
        {
            DownloadCatalogAppearance downloadCatalogAppearance = null;
            try
            {
                string sXMLAppearance = Path.Combine(this.sDataFolder, @"Config\DownloadCatalog\DownloadCatalogConfig.xml");
                string sImagePath = Path.Combine(this.sDataFolder, @"Img\DownloadCatalog");

                // Both the XML file and the image folder must exist; one without the other is
                // treated as having no appearance.
                if (File.Exists(sXMLAppearance) && Directory.Exists(sImagePath))
                {
                    downloadCatalogAppearance = (DownloadCatalogAppearance) ConfigManager.Load(sXMLAppearance,
                                                                                               typeof(
                                                                                                   DownloadCatalogAppearance
                                                                                                   ));
                }
            }
            catch
            {
            }
            return downloadCatalogAppearance;
        }

		/// <summary>
		/// Actualiza las tablas de la base de datos con la información de los productos capturada del WebCatalog.
		/// </summary>
		private void doUpdateDBProducts()
		{
            // Language data is optional. If the file is missing or cannot be read this stays null,
            // and each product gets an empty language table.
            ProductModel.ObjectLangCode[] oLangCodes = null;

            try
            {
                // Built by plain string concatenation rather than Path.Combine, so the path only
                // lands inside the data folder when sDataFolder ends with a separator.
                if(File.Exists(sDataFolder + "Catalogo\\ProductsLangCodes.xml"))
                    oLangCodes = (ProductModel.ObjectLangCode[])ConfigManager.Load(sDataFolder + "Catalogo\\ProductsLangCodes.xml"
                        , typeof(ProductModel.ObjectLangCode[]));
            }
            catch (Exception e)
            {
                //Nada
            }

            fenvavik.PRBDManager.Prints.PrintControl oPrintsControl = new fenvavik.PRBDManager.Prints.PrintControl(this.bd);
            // The order clause is raw SQL text, which sorts prints by width and then by height.
            this.myPrints = oPrintsControl.findAllPrintsOrderBy("PRPRINTS.PRINTWIDTH asc, PRPRINTS.PRINTHEIGHT asc");

            if (this.myPrints == null)
            {
                // An empty array replaces null so that code reading myPrints can iterate without a
                // null check.
                this.myPrints = new Print[0];
            }

            fenvavik.PRBDManager.Albums.AlbumControl oAlbumControl = new fenvavik.PRBDManager.Albums.AlbumControl(this.bd);

            // Albums are fetched sorted by product name. Because the lists are read again from the
            // database on every call, the path prefixing below is not applied twice.
            oAlbumList = oAlbumControl.findAllAlbumsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
            if (oAlbumList != null)
            {
                foreach (Album album in oAlbumList)
                {
                    // Stored paths are relative to the catalog folder. For example, with
                    // sDataFolder "C:\Data\" and a stored path "\A\x.jpg", the result is
                    // "C:\Data\Catalogo\A\x.jpg".
                    album.Path = sDataFolder + "Catalogo" + album.Path;
                    album.PathMiniatura = sDataFolder + "Catalogo" + album.PathMiniatura;
                    album.LangsHash = new Hashtable();
                    // The product's current language is the translator's selected code in upper
                    // case, matching the upper-case keys of LangsHash.
                    album.LangCode = MyTranslator.SelectedLangCode.ToUpper();
                    if (oLangCodes != null)
                    {
                        // Linear scan of every language entry for each product, so the cost grows
                        // with the number of products times the number of language entries.
                        foreach (ProductModel.ObjectLangCode olc in oLangCodes)
                        {
                            if (olc.IDObject == album.IDProducto)
                            {
                                // Hashtable.Add throws ArgumentException on a duplicate key. Two
                                // entries for the same product and language, which differ only in
                                // case, would make this method throw.
                                album.LangsHash.Add(olc.LangCode.ToUpper(), olc);
                            }
                        }
                    }
                }
            }

            // Gifts get the same treatment as albums: name order, a catalog path prefix, the
            // current language code and a per-language table.
            fenvavik.PRBDManager.Gifts.GiftControl oGiftControl = new fenvavik.PRBDManager.Gifts.GiftControl(this.bd);
            oGiftList = oGiftControl.findAllGiftsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
            if (oGiftList != null)
            {
                foreach (Gift gift in oGiftList)
                {
                    gift.Path = sDataFolder + "Catalogo" + gift.Path;
                    gift.PathMiniatura = sDataFolder + "Catalogo" + gift.PathMiniatura;
                    gift.LangCode = MyTranslator.SelectedLangCode.ToUpper();
                    gift.LangsHash = new Hashtable();
                    if (oLangCodes != null)
                    {
                        foreach (ProductModel.ObjectLangCode olc in oLangCodes)
                        {
                            if (olc.IDObject == gift.IDProducto)
                            {
                                gift.LangsHash.Add(olc.LangCode.ToUpper(), olc);
                            }
                        }
                    }
                }
            }

            // Compositions repeat the same pattern as albums and gifts.
            fenvavik.PRBDManager.Compositions.CompositionControl oCompControl = new fenvavik.PRBDManager.Compositions.CompositionControl(this.bd);
            oCompList = oCompControl.findAllCompositionsOrderBy("PRPRODUCTS.PRODUCTNAME", true);
            if (oCompList != null)
            {
                foreach (Composition comp in oCompList)
                {
                    comp.Path = sDataFolder + "Catalogo" + comp.Path;
                    comp.PathMiniatura = sDataFolder + "Catalogo" + comp.PathMiniatura;
                    comp.LangsHash = new Hashtable();
                    comp.LangCode = MyTranslator.SelectedLangCode.ToUpper();
                    if (oLangCodes != null)
                    {
                        foreach (ProductModel.ObjectLangCode olc in oLangCodes)
                        {
                            if (olc.IDObject == comp.IDProducto)
                            {
                                comp.LangsHash.Add(olc.LangCode.ToUpper(), olc);
                            }
                        }
                    }
                }
            }
            
            // Runs only after all product lists are rebuilt, because product selection is built
            // from them.
            LoadSelectProductData();

			// Module selection texts are reloaded on every refresh and assigned to the existing
			// control.
			iDeskSelectModuleLocalization oSelectModuleLocale = loadSelectModuleData();
			oSelectModuleControl.Localization = oSelectModuleLocale;
		}

        /*Callback methods*/
        private void myCatalog_OnDownloadStart()
        {
        }

        /// <summary>
        /// These catalog callbacks have empty bodies, so the download events they would receive
        /// lead to no action in this class.
        /// </summary>
        private void myCatalog_OnDownloadEnd()
        {
        }

        private void myCatalog_OnDownloadProductsStart(int iLength, Object product)
        {
            return;
        }

        private void myCatalog_OnDownloadProductsEnd(int iLength, Object product)
        {
            return;
        }

        private void myCatalog_OnDownloadProductsError(Object product)
        {
            return;
        }

        private void myCatalog_OnDownloadProducts(int iProgress, Object product)
        {
            return;
        }

        /// <summary>
        /// Descarga los productos.
        /// </summary>
        private void loadProductsCatalog()
        {
            try
            {
                // This splash text is a fixed English string, unlike the translated messages used
                // elsewhere during startup.
                oSplashControl.setText("Checking product catalog updates");

                // The catalog is downloaded as catalog.zip with encryption enabled, remote product
                // deletion on, prizes included and templates excluded.
                CatalogConfig oCatalogConfig = new CatalogConfig();
                oCatalogConfig.ActivarDescarga = true;
                oCatalogConfig.ActivarEncriptacion = true;
                oCatalogConfig.DeleteRemoteProducts = true;
                oCatalogConfig.DownloadFile = "catalog.zip";
                oCatalogConfig.DownloadPrizes = true;
                oCatalogConfig.DownloadTemplates = false;
                oCatalogConfig.IP = this.oConfig.CatalogFtpAddress;
                oCatalogConfig.IP2 = "";
                // Reads myLaboratory, so laboratory data must be loaded before this method runs.
                oCatalogConfig.LabId = this.myLaboratory.IdLaboratory;
                oCatalogConfig.LabName = this.myLaboratory.LaboratoryName;
                oCatalogConfig.LabPassword = "";
                // List 1 matches the product list that is assigned to the dealer in
                // PRDEALERLISTPRODUCTS further down.
                oCatalogConfig.ListProductID = 1;
                oCatalogConfig.LocalPathDownload = this.sDataFolder;
                oCatalogConfig.Login = this.oConfig.CatalogFtpUser;
                oCatalogConfig.Password = this.oConfig.CatalogFtpPsw;
                // The FTP connection uses port 21 and 3 retries; the timeout is passed as 10000.
                oCatalogConfig.Port = 21;
                oCatalogConfig.Retries = 3;
                oCatalogConfig.ShowMessages = false;
                oCatalogConfig.Timeout = 10000;

                // The manager built here is kept in myCatalog, which LoadCatalogForm and
                // LoadCatalogData then use.
                this.myCatalog = new fenvavik.Catalog.WebCatalogManager(oCatalogConfig
                    , this.bd
                    , this.oConfig.ProductServicesUrl
                    , this.oConfig.ManagementServicesUrl
                    , this.oConfig.DealerId
                    , this.oConfig.Colecciones
                    , this.sDataFolder);

                this.myCatalog.OnDownloadTemplateEnd +=
                    new fenvavik.Catalog.WebCatalogManager.OnDownloadTemplateEnded(myCatalog_OnDownloadTemplateEnd);
            }
            catch
            {
                // Any setup failure becomes an ApplicationException with no message or inner
                // exception.
                throw new System.ApplicationException();
            }

            // Guarda los product list que tendrá el dealer en "PRDEALERLISTPRODUCTS" 
            try
            {
                // The dealer's product list table is only rebuilt when online with the web service
                // enabled; offline, the existing rows are kept.
                if (this.oConfig.UseWebService && this.bInternet)
                {
                    #region Borra la tabla "PRDEALERLISTPRODUCTS" antes si no estaba vacía
                    string sSQL = "DELETE FROM PRDEALERLISTPRODUCTS";
                    // The delete and the insert run in separate transactions. If the insert fails,
                    // the table is left empty rather than restored.
                    this.bd.BeginTransaction();
                    this.bd.DoNonQuery(sSQL);
                    this.bd.CommitTransaction();
                    #endregion

                    #region Por defecto, al dealer se le asigna el listado GENERAL
                    sSQL = "INSERT INTO PRDEALERLISTPRODUCTS(";
                    sSQL += "IdListProduct, DealerID)";
                    sSQL += " VALUES(";
                    // The dealer id is written directly into the SQL text, giving for example
                    // "VALUES(1, 42)" for dealer 42.
                    sSQL += "1, " + this.oConfig.DealerId + ")";
                    this.bd.BeginTransaction();
                    this.bd.DoNonQuery(sSQL);
                    this.bd.CommitTransaction();
                    #endregion
                }
            }
            catch (Exception e)
            {
                // Rethrows the caught exception; written as throw e, its stack trace restarts at
                // this line.
                throw e;
            }
        }

		#region MoreProducts

		/// <summary>
		/// Carga los datos de la pantalla MoreProducts.
		/// </summary>
		private void loadMoreProducts()
		{
			// The appearance XML is required. If it cannot be loaded, the error names the file
			// path and the controller is not created.
			string sXMLControlFile = Path.Combine(sDataFolder,@"Config\MoreProducts\MoreProductsConfig.xml");
            string sIconPath = Path.Combine(sDataFolder, @"Img");

            iDeskMoreProductsAppearance oAppearanceConfig = null;
            try
            {
                oAppearanceConfig = (iDeskMoreProductsAppearance) ConfigManager.Load(sXMLControlFile, typeof (iDeskMoreProductsAppearance));
            }
            catch
            {
				throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", new object[] {sXMLControlFile}));
            }
				
			iDeskMoreProductsLocalization locale = new iDeskMoreProductsLocalization();
			// loadMoreProductsLanguage fills and returns the same object it receives.
			locale = loadMoreProductsLanguage(locale);

            // The controller receives the Img folder for its icons; its add-more and finish events
            // are routed to this class's handlers.
            this.oMoreProductsController = new iDeskMoreProductsController(sIconPath, locale, oAppearanceConfig);
            this.oMoreProductsController.AddMoreClick += new EventHandler(oMoreProductsController_AddMoreClick);
            this.oMoreProductsController.FinishClick += new EventHandler(oMoreProductsController_FinishClick);
		}

		#endregion

		#region OrderOutput

		/// <summary>
		/// Carga los datos de la pantalla OrderOutput.
		/// </summary>
		private void loadOrderOutput()
		{

			string sXMLControlFile =  Path.Combine(sDataFolder,@"Config\OrderOutput\OrderOutputConfig.xml");
            string sIconPath = Path.Combine(sDataFolder,@"Img");

            iDeskOrderOutputAppearance oAppearanceConfig = null;
            try
            {
                // Same rule as the more-products screen: a missing or unreadable configuration
                // file stops the load with a translated error naming the path.
                oAppearanceConfig = (iDeskOrderOutputAppearance) ConfigManager.Load(sXMLControlFile, typeof (iDeskOrderOutputAppearance));
            }
            catch
            {
				throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", new object[] {sXMLControlFile}));
            }

            iDeskOrderOutputLocalization locale = new iDeskOrderOutputLocalization();
			locale = loadOutputLanguage(locale);

            this.oOutputController = new iDeskOrderOutputController(sIconPath, locale, oAppearanceConfig);
            // Saving to CD, saving to a folder and going back are each routed to a handler in this
            // class.
            this.oOutputController.SaveCDClick += new EventHandler(oOutputController_SaveCDClick);
            this.oOutputController.SaveFolderClick += new EventHandler(oOutputController_SaveFolderClick);
            this.oOutputController.GoBackClick += new EventHandler(oOutputController_GoBackClick);
           
		}

		#endregion

		#region Languages

		/// <summary>
		/// Carga los datos de la localización de la pantalla MoreProducts.
		/// </summary>
		/// <param name="locale">Objeto con los datos de la localización.</param>
		/// <returns>Retorna el objeto MyLocale en que se han guardado los datos de la localización.</returns>
		private iDeskMoreProductsLocalization loadMoreProductsLanguage(iDeskMoreProductsLocalization locale)
		{
			// Each caption is a direct lookup by key in the translator; nothing is cached, so a
			// later language change needs this method to run again.
			locale.FormTitle = MyTranslator.Literal("MoreProductsFormTitle");
			locale.AddProductTitle = MyTranslator.Literal("MoreProductsAddProductTitle");
			locale.EndOrderTitle = MyTranslator.Literal("MoreProductsEndOrderTitle");
			locale.ProductListTitle = MyTranslator.Literal("MoreProductsProductListTitle");
			locale.Info_AddProduct = MyTranslator.Literal("MoreProductsAddProduct");
			locale.Info_EndOrder = MyTranslator.Literal("MoreProductsEndOrder");
			locale.Info_ProductList = MyTranslator.Literal("MoreProductsProductList");
			locale.DefaultInfo = MyTranslator.Literal("MoreProductsDefaultInfo");
			locale.GoBack = MyTranslator.Literal("MoreProductsGoBack");
			// The rights text uses the same key as the order-output screen.
			locale.FenvavikRight = MyTranslator.Literal("FenvavikRights");
			locale.ProductListQuantity = MyTranslator.Literal("MoreProductsProductListQuantity");
			locale.ProductListDescription = MyTranslator.Literal("MoreProductsProductListDescription");
			locale.ProductListSubtotal = MyTranslator.Literal("MoreProductsProductListSubtotal");
			locale.ProductListTotal = MyTranslator.Literal("MoreProductsProductListTotal");
			locale.ProductListFooterTotal = MyTranslator.Literal("MoreProductsProductListFooterTotal");
			locale.ProductListFooterCaption = MyTranslator.Literal("MoreProductsProductListFooterCaption");
            locale.Error_CannotAddCopies = MyTranslator.Literal("MoreProductsProductError_CannotAddCopies");
			return locale;
		}

		/// <summary>
		/// Carga los datos de la localización de la pantalla OrderOutput.
		/// </summary>
		/// <param name="locale">Objeto con los datos de la localización.</param>
		/// <returns>Retorna el objeto MyLocale en que se han guardado los datos de la localización.</returns>
		private iDeskOrderOutputLocalization loadOutputLanguage(iDeskOrderOutputLocalization locale)
		{
			locale.SaveToCDTitle = MyTranslator.Literal("OrderOutputCDTitle");
			locale.SaveToFolderTitle = MyTranslator.Literal("OrderOutputFolderTitle");
			locale.SaveToCD = MyTranslator.Literal("OrderOutputCD");
			locale.SaveToFolder = MyTranslator.Literal("OrderOutputFolder");
			locale.FormTitle = MyTranslator.Literal("OrderOutputFormTitle");
			locale.DefaultInfo = MyTranslator.Literal("OrderOutputDefaultInfo");
			locale.GoBack = MyTranslator.Literal("OrderOutputGoBack");
			locale.FenvavikRight = MyTranslator.Literal("FenvavikRights");
			return locale;
		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Carga los datos del Dealer activo y los guarda en la BD.
		/// </summary>
        private void loadMyDealer()
        {
            try
            {
                this.oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] { "MyDealer" }));
                // The dealer manager loads the dealer for the configured id using the shared
                // database connection; any failure becomes a translated MyDealer error.
                myDealer = fenvavik.OrderManager.DealerManager.loadDealer(oConfig.DealerId, bd);
            }
            catch (Exception e)
            {
                throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] { "MyDealer" }));
            }
        }

		/// <summary>
		/// Carga los datos del Retail activo de la BD.
		/// </summary>
		private void loadMyRetail()
		{
			try
			{
				// Only used with a retail key, and it only reads the local database. Without a
				// key, myRetail is left unchanged.
				if (oConfig.UseRetailKey)
				{
					ODBDManager.Retails.RetailControl retailControl=new ODBDManager.Retails.RetailControl(bd);
					oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", new object[] {"MyRetail"}));
					myRetail=retailControl.findRetailByID(oConfig.RetailKey);
				}
			}
			catch
			{
				throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] {"MyRetail"}));
			}
		}

		/// <summary>
		/// Comprueba si la versión del iDesk es la correcta.
		/// </summary>
		/// <returns></returns>
		private bool checkVersion()
		{
			// Returns true, meaning startup continues, whenever there is no internet; the version
			// is then not checked at all.
			if (!CheckInternet.staticCheckInternet())
			{
				return true;
			}

			oSplashControl.setText(MyTranslator.Literal("MSGCheckingVersion"));

			string currentApplication;
			// Version.ToString gives the full four-part major.minor.build.revision form, which is
			// sent as is to the updater service.
			string actualApplicationVersionString = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			currentApplication= oConfig.Application;
			fenvavik.UpdaterWebServices.UpdaterWebServices myWebService;
			fenvavik.UpdaterWebServices.UpdaterService.Version myVersion = new fenvavik.UpdaterWebServices.UpdaterService.Version();

			int iResult;

			try
			{
				myWebService = new fenvavik.UpdaterWebServices.UpdaterWebServices(oConfig.UpdaterServicesUrl);
				myVersion = new fenvavik.UpdaterWebServices.UpdaterService.Version();

				//Comprobación de la versión
				iResult = myWebService.isProgramValid(currentApplication, actualApplicationVersionString);
				// The update information is fetched whatever isProgramValid returns, but it is
				// only used for results 1 and 2.
				myVersion = myWebService.giveUpdateInfo(currentApplication, actualApplicationVersionString);
			}
			catch
			{
				// Any service failure shows a warning and lets the program continue, so the
				// updater service being down never blocks startup.
				oMessageBoxControl.ShowMessage(null, string.Format(MyTranslator.Literal("MSGErrorUpdaterServiceFunction"), "Comprobando versión", "Conectando al WebService"), MessageType.Warning, MyTranslator.Literal("accept"));
				return true;
			}

			// Results -1 and 0 both let the program continue without a prompt.
			if(iResult == -1 || iResult == 0)
			{
				return true;
			}
			if (iResult == 1)
			{
				//Si el cliente quiere actualizar su programa
				if (DialogResult.OK==oMessageBoxControl.ShowMessage(null, myVersion.Missatge, MessageType.Warning, MyTranslator.Literal("accept"), MyTranslator.Literal("cancel")))
				{
					// The download URL is Ruta followed directly by Fitxer, with no separator
					// added between them.
					this.downloadVersion(myVersion.Ruta + myVersion.Fitxer, myVersion.Fitxer);
					return false;
				}
				return true;
			}
			else if (iResult == 2)
			{
				//Obligación de actualizar
				if (DialogResult.OK==oMessageBoxControl.ShowMessage(null, myVersion.Missatge, MessageType.Info, MyTranslator.Literal("accept")))
				{
					// For result 2 the message offers only an accept button. It returns false
					// after starting the download, and true only if the dialog does not return OK.
					this.downloadVersion(myVersion.Ruta + myVersion.Fitxer, myVersion.Fitxer);
					return false;
				}
				return true;
			}
			// Any other result lets the program continue.
			return true;
		}

		/// <summary>
		/// Descarga la nueva versión del otro servidor.
		/// </summary>
		/// <param name="url"></param>
		/// <param name="file"></param>
		private void downloadVersion(string url, string file)
		{
			// Starts Internet Explorer with the URL, and Process.Start returns without waiting for
			// the browser; the caller then receives false from checkVersion.
			System.Diagnostics.Process.Start("iexplore.exe", url);
		}

		private void dt_ProgressCallback(int bytesRead, int totalBytes)
		{
			// Widens to long before multiplying so large files do not overflow int. For example,
			// 15,000,000 of 30,000,000 bytes gives 1,500,000,000 / 30,000,000 = 50. A totalBytes
			// of zero throws DivideByZeroException.
			oMessageBoxProgressBar.Progress = Convert.ToInt32(((long)bytesRead*100)/totalBytes);
		}

		/// <summary>
		/// Comprueba que en el directorio del iDesk existan las carpetas de information que se tienen que cargar.
		/// </summary>
		private void checkDirectories()
		{
			//Información básica
			string[] directories = new String[7];

			// Each folder is shown on the splash screen before it is checked, and the first
			// missing one stops startup with a translated error that names its path.
			directories[0] = Path.Combine(sDataFolder,@"Img\Common");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[0]}));
			if (!Directory.Exists(directories[0]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[0]}));
			}

			directories[1] =  Path.Combine(sDataFolder,@"Codecs");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[1]}));
			if (!Directory.Exists(directories[1]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[1]}));
			}

			directories[2] = Path.Combine(sDataFolder,@"Config\Localization");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[2]}));
			if (!Directory.Exists(directories[2]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[2]}));
			}

			directories[3] =  Path.Combine(sDataFolder,@"Codecs");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[3]}));
			if (!Directory.Exists(directories[3]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[3]}));
			}

			// The Material and Log folders must also exist; nothing in this method creates a
			// missing folder.
			directories[4] = Path.Combine(sDataFolder, @"Material");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[4]}));
			if (!Directory.Exists(directories[4]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[4]}));
			}

			directories[5] =  Path.Combine(sDataFolder,@"Log");
			oSplashControl.setText(MyTranslator.Literal("MSGCheckingDirectories", new object[] {directories[5]}));
			if (!Directory.Exists(directories[5]))
			{    
				// La carpeta no existe... ERROR!    
				throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", new object[] {directories[5]}));
			}
		}

		#endregion
	}
}
