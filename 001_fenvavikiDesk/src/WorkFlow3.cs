using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

using fenvavik.utils;
using fenvavik.utils.Database;
using fenvavik.utils.MultiLanguage;
using fenvavik.utils.CheckRequeriments.Objects;

using fenvavik;
using fenvavik.iDesk;
using fenvavik.OrderModel;
using fenvavik.ODBDManager;
using fenvavik.ODBDManager.Laboratories;
using fenvavik.ProductModel;
using fenvavik.ProductModel.Products;
using fenvavik.Catalog;
using fenvavik.Burning;
using fenvavik.Splash;
using fenvavik.iDeskAlbum;
using fenvavik.iDeskCart;
using fenvavik.iDeskMoreProducts;
using fenvavik.iDeskOrderOutput;
using fenvavik.iDeskPrint;
using fenvavik.iDeskPrintProduct;
using fenvavik.iDeskSelectModule;
using fenvavik.iDeskSelectProduct;
using fenvavik.iDeskSummary;
using fenvavik.iDeskTermsOfUse;
using fenvavik.SelectFolder;

using Infragistics.Win.UltraWinGrid;
using System.Drawing;
using fenvavik.OrderWebServices;
using fenvavik.utils.SendOrder;
using fenvavik.ManagementWebServices;

using ActiveUp.Mail;
using System.Net.Mail;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;

using fenvavik.ManagementWebServices.ManagementService;

namespace fenvavik.iDesk
{
    /// <summary>
    /// ImageDesk class, execution thread and controller for all elements.
    /// </summary>
    public partial class WorkFlow3
    {
        // Language
        private DiccionarioPlus MyTranslator;
        /// <summary>
        /// Extensions are lower case and have no leading dot.
        /// </summary>
        private string[] IDESK_IMAGES_EXTENSIONS_ALLOWED = { "bmp", "jpg", "jpeg", "tif", "tiff", "png", "gif" };

        // DataBase
        private AccessDatabase bd;
        
        // ODBD Dealer, Retail and Laboratory
        private Dealer myDealer;
        private Retail myRetail;
        private Laboratory myLaboratory;

        // Current order
        private Order myOrder;
        private Album myAlbum;
        private Composition myComposition;
        private Gift myGift;
        private Print[] myPrints;
        private Album[] oAlbumList;
        private Composition[] oCompList;
        private Gift[] oGiftList;

        private FolderStruct[] folders;

        // Count the number of TPV that was opened.
        // This count serves to determinate which TPV
        // have to use by Hacienda.
        private int countTPV = 0;
        private int printCount = 0;
        private bool bInternet = false;

        // Config options
        private bool bIsOffline = false;
        private bool bAdvancedColor = false;

        // Module Selection
        private
            ModuleSelection mySelection;

        private System.Collections.Hashtable hashPrices;
        private System.Collections.Hashtable hashPrints;
        private System.Collections.Hashtable hashImages;

        // For catalogue management
        private WebCatalogManager myCatalog;

        // For download catalogue management
        private DownloadTemplate frmDownload;

        // Controls
        private iDeskMessageBoxController oMessageBoxControl;
        private iDeskMessageBoxController oMessageBoxProgressBar;
        private iDeskActivationKeyController oActivationKeyControl;
        private SplashControler oSplashControl;
        private iDeskDownloadCatalog downloadCatalogForm;
        private iDeskSelectModuleController oSelectModuleControl;
        private fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler oPromoControl;
        private fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler oVirtualTPVControl;
        private iDeskSelectProductControler oSelectProductControl;
        private SelectFolderController oSelectFolderControl;
        private iDeskCartControler oCartControl;
        private iDeskSummaryControler oSummaryControl;
        private iDeskTermsOfUseController oTermsOfUseControl;
        private iDeskAlbumControler oAlbumControl;
        private iDeskGiftControler oGiftControl;
        private iDeskComposerControler oCompControl;
        private iDeskPrintController oPrintControl;
        private iDeskPrintProductController oPrintProductControl;
        private iDeskOrderOutputController oOutputController;
        private iDeskMoreProductsController oMoreProductsController;
        private iDeskForm myForm;
        private bool bAddingMoreProducts = false;
        private BurnFoldersLocalization burnLocalization;
        private BurnController burnControl;
        private DialogResult burnDialog;
        private SendOrderLocalization ftpSendLocalization;

        private SendOrder ftpSend;

        private string pathToLoadAlbum = string.Empty;
        
        private Config oConfig;
        private ConfigLock oConfigLock;

        private Config oConfigAux;

        private string sDataFolder;

        private bool bCryptImages;
        private string sCryptWord;

        private fenvavik.utils.Image.ImageProcessing imgProc;

        private bool productsLoad = false;

        fenvavik.ManagementWebServices.ManagementWebServices mws;
        /// <summary>
        /// Stays null when the web service is not used or its call failed.
        /// </summary>
        fenvavik.ManagementWebServices.ManagementService.IDeskConfig wsConfig = null;
        InfoPicture[] infosNewAlbum = null;

        ActiveUp.Mail.Smtp.SmtpClient smtpClient;

        public WorkFlow3()
        {
        }



        /// <summary>
        /// Check if the parameters of the configuration 
        /// files are ok and set the param for the operation.
        /// </summary>
        /// <returns></returns>
        public bool init()
        {
            try
            {   
                // Setup the translator
                loadLanguages();
                
                // Setup the config
                loadConfigurationFile();

                // Setup the connection to the database
                loadBDConnection();

                // Laboratory data is loaded before dealer data so the start-up can stop early,
                // before the web service is asked for dealer data. Retail data is only loaded when
                // a retail key is already stored.
                if (oConfig.UseActivationKey == true)
                {
                    //Cargo los datos de laboratorio primero para poder parar si ya los he cargado
                    //antes de hacer la llamada al servicio web para obtener los datos de Dealer
                    loadLaboratoryData(true);
                    loadDealerData(true);
                    if (oConfig.RetailKey != null)
                        loadRetailData(true);

                    //Cargo los mensajes ya que antes de lanzar la aplicación necesito recoger error de
                    // direccion de servicios web de pedidos (OrderServicesUrl)
                    loadMessages();

                    try
                    {
                        // The service object is only built here to check that OrderServicesUrl can
                        // be reached. Any failure is turned into a translated error, so init stops
                        // before the activation key is checked.
                        OrderWebServices.OrderWebServices orderWebService = new OrderWebServices.OrderWebServices(oConfig.OrderServicesUrl);
                    }
                    catch
                    {
                        //No puedo acceder operación getDealerInfo error Imposible cargar datos del Dealer
                        throw new Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", "getDealerInfo", "loadDealerData"));
                    }

                    // When the stored key is rejected, the user is asked for a new one. Closing
                    // that dialog without accepting makes init return false without throwing.
                    if (!validateActivationKey(oConfig.ActivationKey))
                    {
                        if (!loadActivationKey())
                            return false;

                        oConfig.ActivationKey = this.oActivationKeyControl.Key;
                        oConfig.RetailKey = this.oActivationKeyControl.RetailKey;

                        // configLock.xml is rewritten only if it already exists. config.xml is
                        // always saved, so the new keys survive a restart either way.
                        if (File.Exists(Path.Combine(sDataFolder, @"ConfigLock\configLock.xml")))
                        {
                            oConfigLock.ActivationKey = this.oActivationKeyControl.Key;
                            oConfigLock.RetailKey = this.oActivationKeyControl.RetailKey;
                            iDeskConfigManager.saveLock(oConfigLock, Path.Combine(sDataFolder, @"ConfigLock\configLock.xml"), "YOUR_PASSWORD", true);
                        }

                        iDeskConfigManager.save(oConfig, Path.Combine(sDataFolder, @"Config\config.xml"), "YOUR_PASSWORD", true);
                        
                        // Retail data is loaded again because the retail key may have just changed
                        // in the dialog.
                        loadRetailData(true);
                    }
                }
                else
                    loadMessages();

                // Setup the splash and display it
                loadSplash();
                // The splash is created after the messages are loaded, so any error before this
                // point is raised with no splash on screen.
                oSplashControl.ShowSplash();
                
                // Check the version between the Server version and the Local version
                if (oConfig.UseWebService == true)
                    if (checkVersion() == false)
                        return false;
                
                // Checks that the files in the data folder are correct
                // and create the necessary folders in the case they dont exit.
                checkDirectories();
                
                // Checks the consistency of the data in the database
                checkFiles();

                // Load the data in the database the pieces that can be changed with the program executing
                loadBD();
                
                // Setup every interface element of each section of the flow that can be displayed by ImageDesk (about 15 controls).
                loadViews();
                
                // Dealer data depends on the laboratory, so it is skipped when no laboratory is
                // known.
                if (myLaboratory!= null)
                    loadMyDealer();

                // Load the Retail data
                loadMyRetail();
                loadFtpConfig();
                

                // Runs once all views exist, so every view gets the current language.
                this.SelectModuleControl_LangChanged(MyTranslator.SelectedLangCode);

                return true;
            }
            catch (Exception e)
            {
                // On any start-up failure, the database connection is closed and the splash is
                // hidden before the exception is passed on.
                if ((bd != null) && bd.isConnect())
                    bd.Disconnect();

                if (oSplashControl != null)
                    oSplashControl.HideSplash();
                
                throw e;
            }
        }

        /// <summary>
        /// Start the program and shows the initial screen
        /// depending of the dealer preferences.
        /// </summary>
        public void start()
        {
            //Se abre la ventana principal
            //Si hay promo hay que hacerlo, sino no.
            oSplashControl.setText(MyTranslator.Literal("MSGInitializingProgram"));

            // The promo URL from the service replaces the dealer's own only when the web service
            // is used, there is Internet and the URL is not empty. When the service call fails,
            // bInternet is false, so the && stops before the null wsConfig is read.
            if (oConfig.UseWebService && bInternet && wsConfig.PromoURL != null && wsConfig.PromoURL != String.Empty) myDealer.DealerPromoURL = wsConfig.PromoURL;
            // The promo page is only shown with Internet. Without it, the product selection screen
            // opens directly.
            if ("" != myDealer.DealerPromoURL && bInternet)
            {
                oPromoControl.GetParameters = "";
                oPromoControl.PostParameters = "";

                oPromoControl.CancelButtonVisible = false;

                string url = myDealer.DealerPromoURL;
                // Doubled backslashes are collapsed to one, so a URL holding "a\\b" becomes "a\b".
                oPromoControl.Url = url.Replace("\\\\", "\\");

                // Any URL containing "file:" is replaced with the welcome.htm in the data folder,
                // whatever path it pointed to.
                if (oPromoControl.Url.IndexOf("file:") != -1)
                {
                    oPromoControl.Url = sDataFolder + "welcome.htm";
                }

                oPromoControl.load();
            }
            else{
                //el control se ha ocultado en el load, aquí lo volvemos a mostrar
                showSelectProduct();
                
                myForm.BringToFront();
                //aseguramos que sea siempre visible y luego quitamos la propiedad “always on top”
                myForm.TopMost = true;
                myForm.Show();
                myForm.TopMost = false;

                oSplashControl.HideSplash();

                // The no-Internet notice is shown only when the web service is configured but no
                // connection was found. Offline mode needs no warning.
                if (!bInternet && !bIsOffline)
                {
                    if (existePagoSinInternet())
                        oMessageBoxControl.ShowMessage(myForm,
                                                       MyTranslator.Literal("MSGNoInternetModeInfoPagoConCD"),
                                                       MessageType.Info,
                                                       MyTranslator.Literal("accept"));
                    else
                        oMessageBoxControl.ShowMessage(myForm,
                                                       MyTranslator.Literal("MSGNoInternetModeInfo"),
                                                       MessageType.Info,
                                                       MyTranslator.Literal("accept"));
                }

                //si no necesitamos descargar no debemos bloquear el programa
                doLoadCatalog();
            }
        }

        /// <summary>
        /// Create the translator and load the
        /// localization section into it.
        /// </summary>
        private void loadLanguages()
        {
            MyTranslator = new DiccionarioPlus("ImageDesk");
            
            // Set the source folder.
            // The same where it is the executable.
            sDataFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"Data\");
            
            // Check if the source folder exist.
            if (!Directory.Exists(sDataFolder))
                throw new Exception("Loading Language: Data folder doesn't exist");

            string sLocalizationFile = Path.Combine(sDataFolder, @"Config\Localization\Localization.xml");
            if (!File.Exists(sLocalizationFile))
                throw new Exception(string.Format("{0} doesn't exist", @"Config\Localization\Localization.xml"));

            // The translator built above is replaced by the instance LoadSection returns.
            MyTranslator = MyTranslator.LoadSection(sLocalizationFile);

        }
        

        /// <summary>
        /// LOAD THE CONFIG.XML FILE
        /// A class Config is loaded from the config.xml file with the 
        /// parameters of the connection to the server and some others.
        /// </summary>
        private void loadConfigurationFile()
        {   
            // Set the source folder.
            // The same where it is the executable.
            sDataFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"Data\");

            // Check if the source folder exist and chech if the config.xml file exist.
            if (!Directory.Exists(sDataFolder))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", sDataFolder));

            if (!File.Exists(Path.Combine(sDataFolder, @"Config\config.xml")))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFile", sDataFolder +  @"Config\config.xml"));

            // Load the config xml file.
            this.oConfig = iDeskConfigManager.load(Path.Combine(sDataFolder, @"Config\config.xml"), "YOUR_PASSWORD", true);
            
            // When a lock file exists, its activation key overrides the one in config.xml.
            if (File.Exists(Path.Combine(sDataFolder, @"ConfigLock\configLock.xml")))
            {
                this.oConfigLock = iDeskConfigManager.loadLock(Path.Combine(sDataFolder, @"ConfigLock\configLock.xml"), "YOUR_PASSWORD", true);
                oConfig.ActivationKey= oConfigLock.ActivationKey;
            }
            
            // oConfigAux only carries a copy of SendMethod. That copy is set on both exit paths of
            // this method.
            this.oConfigAux = new Config();

            // Comprobamos si estamos en modo Offline.
            if (this.oConfig.UseWebService == false)
                bIsOffline = true;
            
            // Internet is checked once at start-up. Every later branch relies on this flag and
            // does not check again.
            if (new CheckInternet().checkInternet() == false)
                bInternet = false;
            else
                bInternet = true;

            // Operations with the service.
            if (this.oConfig.UseWebService == true && bInternet == true)
            {
                // Connect to the Management Service
                try
                {
                    mws = new fenvavik.ManagementWebServices.ManagementWebServices(oConfig.ManagementServicesUrl);
                    wsConfig = mws.getImageDeskSoftDataInfo(Convert.ToUInt32(oConfig.DealerId));
                }
                catch (Exception e)
                {
                    // When the management service fails, the error trace is mailed and the program
                    // goes on as if there were no Internet. The early return skips the tail of
                    // this method, so the aux send method and image processing are set up here
                    // too. The configured language is not applied on this path.
                    string traza = e.Message + " " + e.StackTrace;

                    SendmailActiveUp(traza);
                    bInternet = false;
                    oConfigAux.SendMethod = oConfig.SendMethod;
                    this.imgProc = new fenvavik.utils.Image.ImageProcessing(Path.Combine(sDataFolder, "Codecs"));
                    
                    return;
                }
                
                // Each required value from the service throws a translated error when empty. The
                // first missing field stops the start-up.
                if (wsConfig.CatalogFtpAddress == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "CatalogFtpAddress"));

                this.oConfig.CatalogFtpAddress = wsConfig.CatalogFtpAddress;

                // Terms of use are optional. An empty value from the service clears the local
                // text.
                if (wsConfig.TermsOfUse != "")
                    oConfig.TermsOfUse = wsConfig.TermsOfUse;
                else
                    oConfig.TermsOfUse = "";

                if (wsConfig.CatalogFtpPsw == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "CatalogFtpPsw"));

                this.oConfig.CatalogFtpPsw = wsConfig.CatalogFtpPsw;

                if (wsConfig.CatalogFtpUser == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "CatalogFtpUser"));

                this.oConfig.CatalogFtpUser = wsConfig.CatalogFtpUser;

                // A language set locally is kept. Only when it is empty is the service's language
                // used, with "es-ES" when that is empty as well.
                if (oConfig.Language == "")
                {
                    if (wsConfig.Language == "")
                        oConfig.Language = "es-ES";
                    else
                        oConfig.Language = wsConfig.Language;
                }

                if (wsConfig.SendMethod.ToString() == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "SendMethod"));

                this.oConfig.SendMethod = GetSendMethod(wsConfig.SendMethod);

                if (wsConfig.VirtualTpvUrl == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "VirtualTpvUrl"));

                this.oConfig.VirtualTpvUrl = wsConfig.VirtualTpvUrl;

                if (wsConfig.VirtualTpvUrlKo == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "VirtualTpvUrlKo"));

                this.oConfig.VirtualTpvUrlKo = wsConfig.VirtualTpvUrlKo;

                if (wsConfig.VirtualTpvUrlOk == "")
                    throw new Exception(MyTranslator.Literal("MSGNeedDataConfiguration", "VirtualTpvUrlOk"));

                this.oConfig.VirtualTpvUrlOk = wsConfig.VirtualTpvUrlOk;

                // Module switches always come from the service when it is reachable, replacing the
                // local values.
                this.oConfig.AlbumModule = wsConfig.AlbumModule;
                this.oConfig.PrintModule = wsConfig.PrintModule;
                this.oConfig.ComposerModule = wsConfig.ComposerModule;
                this.oConfig.GiftModule = wsConfig.GiftModule;
                this.oConfig.UploadModule = wsConfig.UploadModule;
                 
            }

            // The language is applied only if its code is one the translator offers. Otherwise the
            // translator keeps its current language.
            for (int i = 0; i < MyTranslator.AvailableLanguages.Length; i++)
                if (MyTranslator.AvailableLanguages[i].langCode == oConfig.Language)
                {

                    MyTranslator.SetLang(oConfig.Language);
                    break;
                }
            oConfigAux.SendMethod = oConfig.SendMethod;

            this.imgProc = new fenvavik.utils.Image.ImageProcessing(Path.Combine(sDataFolder, "Codecs"));
        }

        /// <summary>
        /// Maps the service's send method to the local enum. Any value other than folder, ftp or
        /// ftp2 becomes folder.
        /// </summary>
        private enumSendMethods GetSendMethod(fenvavik.ManagementWebServices.ManagementService.enumSendMethods wsSendMethod)
        {
            switch(wsSendMethod)
            {
                case fenvavik.ManagementWebServices.ManagementService.enumSendMethods.folder:
                    return enumSendMethods.folder;

                case fenvavik.ManagementWebServices.ManagementService.enumSendMethods.ftp:
                    return enumSendMethods.ftp;

                case fenvavik.ManagementWebServices.ManagementService.enumSendMethods.ftp2:
                    return enumSendMethods.ftp2;
            }

            return enumSendMethods.folder;
        }

        /// <summary>
        /// LOAD THE BD.MDB FILE
        /// A class AccessDatabase is loaded from the BD.mdb file with all the
        /// information about the tariffs and other parameters that don't change.
        /// </summary>
        private void loadBDConnection()
        {
            // Checks if the BD file exist in the data folder.
            if (!File.Exists(Path.Combine(sDataFolder, oConfig.DataBaseFile)))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedBD", sDataFolder + oConfig.DataBaseFile));
            
            // Load the BD file.   
            this.bd = new AccessDatabase(string.Format("Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password={1}"
                                                        , Path.Combine(sDataFolder, oConfig.DataBaseFile)
                                                        , "YOUR_PASSWORD"));
        }

        private void loadFtpConfig()
        {
            // Folder sending writes to the Orders folder. The FTP-based methods queue orders in
            // SendOrders and use the laboratory's FTP account, so myLaboratory must be loaded
            // before this runs.
            if (this.oConfig.SendMethod != enumSendMethods.ftp_https)
            {
                if (this.oConfig.SendMethod == enumSendMethods.folder)
                {
                    ftpSend = new SendOrder(sDataFolder + "Orders\\");
                    ftpSend.InternalCryptWord = "YOUR_PASSWORD";
                }
                else if (this.oConfig.SendMethod == enumSendMethods.ftp)
                {
                    ftpSend = new SendOrder(myLaboratory.LaboratoryFtpUser
                    , myLaboratory.LaboratoryFtpPassword
                    , myLaboratory.LaboratoryFtpAddress
                    , myLaboratory.LaboratoryPort, sDataFolder + "SendOrders", MyTranslator);
                    ftpSend.InternalCryptWord = "YOUR_PASSWORD";
                    // Only the plain ftp method subscribes to the sending and sent events. ftp2
                    // uses its own sent event.
                    ftpSend.OnOrderSended += new OrderSended(ftpSend_OnOrderSended);
                    ftpSend.OnOrderSending += new OrderSending(ftpSend_OnOrderSending);
                    
                    ftpSend.HistorialDirectorios();
                }
                else if (this.oConfig.SendMethod == enumSendMethods.ftp2)
                {
                    ftpSend = new SendOrder(myLaboratory.LaboratoryFtpUser
                    , myLaboratory.LaboratoryFtpPassword
                    , myLaboratory.LaboratoryFtpAddress
                    , myLaboratory.LaboratoryPort, sDataFolder + "SendOrders", new OrderWebServices.OrderWebServices(this.oConfig.OrderServicesUrl), MyTranslator);
                    ftpSend.InternalCryptWord = "YOUR_PASSWORD";
                    ftpSend.OnOrderSendedFTP2 += new OrderSended(ftpSend_OnOrderSendedFTP2);
                    ftpSend.HistorialDirectorios();
                }
                else if (this.oConfig.SendMethod == enumSendMethods.ftp_encriptado_aes)
                {
                    ftpSend = new SendOrder(myLaboratory.LaboratoryFtpUser
                    , myLaboratory.LaboratoryFtpPassword
                    , myLaboratory.LaboratoryFtpAddress
                    , myLaboratory.LaboratoryPort, sDataFolder + "SendOrders", new OrderWebServices.OrderWebServices(this.oConfig.OrderServicesUrl), MyTranslator);
                    ftpSend.InternalCryptWord = "YOUR_PASSWORD";
                }
                else if (this.oConfig.SendMethod == enumSendMethods.HTTPS)
                {
                    // HTTPS always uses port 21 instead of the laboratory's port, and sets no
                    // crypt word.
                    ftpSend = new SendOrder(myLaboratory.LaboratoryFtpUser
                    , myLaboratory.LaboratoryFtpPassword
                    , myLaboratory.LaboratoryFtpAddress
                    , 21, sDataFolder + "SendOrders", MyTranslator);
                }
                else
                {
                    ftpSend = new SendOrder(sDataFolder + "Orders\\");
                }
            }
            else
            {
                ftpSend = new SendOrder(sDataFolder + "Orders\\");
            }
            SendOrderLocalization oSendOrderLocalization = new SendOrderLocalization();
            ftpSend.Locale = loadSendOrderLocalization(oSendOrderLocalization);
            ftpSend.Lang = MyTranslator.SelectedLangCode;
            // The history folders are prepared again for every method, including the ones that
            // already did so above.
            ftpSend.HistorialDirectorios();
            ftpSend.TestFTPProgress += new SendOrder.TestFTPProgressEventHandler(ftpSend_TestFTPProgress);
            ftpSend.TestFTPError += new SendOrder.TestFTPErrorEventHandler(ftpSend_TestFTPError);
        }

        /// <summary>
        /// Fills the given object in place and returns that same instance. The project name reuses
        /// the "SendOrderName" literal.
        /// </summary>
        private SendOrderLocalization loadSendOrderLocalization(SendOrderLocalization oSendOrderLocalization)
        {
            oSendOrderLocalization.LocaleSendOrderBytes = MyTranslator.Literal("SendOrderBytes");
            oSendOrderLocalization.LocaleSendOrderEnvio = MyTranslator.Literal("SendOrderEnvio");
            oSendOrderLocalization.LocaleSendOrderFiles = MyTranslator.Literal("SendOrderFiles");
            oSendOrderLocalization.LocaleSendOrderFilesSended = MyTranslator.Literal("SendOrderFilesSended");
            oSendOrderLocalization.LocaleSendOrderFilesToSend = MyTranslator.Literal("SendOrderFilesToSend");
            oSendOrderLocalization.LocaleSendOrderGroupTitle = MyTranslator.Literal("SendOrderGroupTitle");
            oSendOrderLocalization.LocaleSendOrderHistorial = MyTranslator.Literal("SendOrderHistorial");
            oSendOrderLocalization.LocaleSendOrderInProcessOrder = MyTranslator.Literal("SendOrderInProcessOrder");
            oSendOrderLocalization.LocaleSendOrderName = MyTranslator.Literal("SendOrderName");
            oSendOrderLocalization.LocaleSendOrderOrder = MyTranslator.Literal("SendOrderOrder");
            oSendOrderLocalization.LocaleSendOrderOrigen = MyTranslator.Literal("SendOrderOrigen");
            oSendOrderLocalization.LocaleSendOrderProceso = MyTranslator.Literal("SendOrderProceso");
            oSendOrderLocalization.LocaleSendOrderProgress = MyTranslator.Literal("SendOrderProgress");
            oSendOrderLocalization.LocaleSendOrderReprocess = MyTranslator.Literal("SendOrderReprocess");
            oSendOrderLocalization.LocaleSendOrderRetries = MyTranslator.Literal("SendOrderRetries");
            oSendOrderLocalization.LocaleSendOrderSize = MyTranslator.Literal("SendOrderSize");
            oSendOrderLocalization.LocaleSendOrderState = MyTranslator.Literal("SendOrderState");
            oSendOrderLocalization.LocaleSendOrderTitle = MyTranslator.Literal("SendOrderTitle");
            oSendOrderLocalization.LocaleSendOrderError1 = MyTranslator.Literal("SendOrderError1");
            oSendOrderLocalization.LocaleSendOrderError2 = MyTranslator.Literal("SendOrderError2");
            oSendOrderLocalization.LocaleSendOrderError3 = MyTranslator.Literal("SendOrderError3");
            oSendOrderLocalization.LocaleSendOrderQuestion = MyTranslator.Literal("SendOrderQuestion");
            oSendOrderLocalization.LocaleSendOrderFilesSended = MyTranslator.Literal("SendOrderFilesSended");
            oSendOrderLocalization.LocaleSendOrderPending=MyTranslator.Literal("SendOrderPending");
            oSendOrderLocalization.LocaleSendOrderProjectName=MyTranslator.Literal("SendOrderName");
            oSendOrderLocalization.LocaleSendOrderSended=MyTranslator.Literal("SendOrderSended");

            return oSendOrderLocalization;
        }

        /// <summary>
        /// LOAD THE MESSAGES
        /// Loads the message box configuration and the
        /// crypt word of the laboratory.
        /// </summary>
        private void loadMessages()
        {
            // Besides the message boxes, this sets the crypt word. It runs in both branches of
            // init, before the splash.
            bCryptImages = oConfig.UseCryptWord;
            iDeskMessageBoxAppearance oAppearance;
            fenvavik.ManagementWebServices.ManagementWebServices mws;

            string sAppearance = Path.Combine(sDataFolder, @"Config\MessageBoxes\MessageBoxConfig.xml");
            string sImages = Path.Combine(sDataFolder, @"Img\MessageBoxes");
            
            // Check if the MessageBox element is available.
            if (!File.Exists(sAppearance))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFile", sAppearance));

            if (!Directory.Exists(sImages))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", sImages));
            
            // Load the MessageBox element.
            try
            {
                oAppearance = (iDeskMessageBoxAppearance)fenvavik.utils.ConfigManager.Load(sAppearance, typeof(iDeskMessageBoxAppearance));
            }
            catch
            {
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalMessageBox"));
            }

            // Two separate controllers are created so a progress box and a message box can be
            // shown independently.
            this.oMessageBoxControl = new iDeskMessageBoxController(sImages, oAppearance);
            this.oMessageBoxProgressBar = new iDeskMessageBoxController(sImages, oAppearance);

            // CONFIGURACIÓN DEL LABORATORIO
            // Busco el LaboratoryCryptWord, con o sin Internet.

            if (this.oConfig.UseWebService == false)
            {
                //si no usamos servicios web recuperamos los datos del laboratorio de la bd

                LaboratoryControl oLaboratoryControl = new LaboratoryControl(bd);
                // Without the web service, the laboratory always comes from the local database.
                // With no record the crypt word is empty.
                this.myLaboratory = oLaboratoryControl.findLaboratoryByDealerID(oConfig.DealerId);

                if (myLaboratory != null && myLaboratory.LaboratoryCryptWord != null)
                    this.sCryptWord = myLaboratory.LaboratoryCryptWord;
                else
                    this.sCryptWord = "";

                return;
            }

            // With Internet, only the crypt word is fetched here. myLaboratory is not set by this
            // branch.
            if (bInternet == true)
            {
                try
                {
                    mws = new fenvavik.ManagementWebServices.ManagementWebServices(oConfig.ManagementServicesUrl);
                    sCryptWord = mws.getLaboratoryInfoByDealerID(Convert.ToUInt32(oConfig.DealerId)).LaboratoryCryptWord;
                }
                catch
                {
                    //No puedo acceder operación getLaboratioryInfoByDealerID error Error en el servicio de Management getLaboratioryInfoByDealerID (loadConfigurationFile)
                    throw new Exception(MyTranslator.Literal("MSGErrorManagementServiceFunction", "getLaboratoryInfoByDealerID", "loadConfigurationFile"));
                }
            }
            else
            {
                LaboratoryControl oLaboratoryControl = new LaboratoryControl(bd);
                this.myLaboratory = oLaboratoryControl.findLaboratoryByDealerID(oConfig.DealerId);
                // With no Internet and no local laboratory record, the program cannot start. The
                // user is told, a mail is sent, and an ApplicationException stops init.
                if (myLaboratory == null)
                {
                    oMessageBoxControl.ShowMessage(myForm,
                    MyTranslator.Literal("MSGNoInternetFirstStart"),
                    MessageType.Info,
                    MyTranslator.Literal("accept"));

                    SendmailActiveUp(MyTranslator.Literal("MSGNoInternetFirstStart"));
                    throw new ApplicationException();
                }

                if (myLaboratory.LaboratoryCryptWord != null)
                    this.sCryptWord = myLaboratory.LaboratoryCryptWord;
                else
                    this.sCryptWord = "";
            }
            
        }

        /// <summary>
        /// Loads the Splash from the splash configuration file,
        /// with its images from the splash images folder.
        /// </summary>
        private void loadSplash()
        {
            // Setup the new splash
            string sAppearance = Path.Combine(sDataFolder, @"Config\Splash\SplashConfig.xml");
            string sImages = Path.Combine(sDataFolder, @"Img\Splash");
            
            // Check if the splash elements are available.
            if (!File.Exists(sAppearance))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFile", sAppearance));

            if (!Directory.Exists(sImages))
                throw new Exception(MyTranslator.Literal("MSGNoExistNeedFolder", sImages));


            // Load the Splash.
            SplashAppearance oAppearance;
            
            try
            {
                oAppearance = (SplashAppearance)fenvavik.utils.ConfigManager.Load(sAppearance, typeof(SplashAppearance));
            }
            catch
            {
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalSplash"));
            }

            // The presence of advancedcolor.xml alone switches the splash image and turns on
            // advanced colour.
            if (File.Exists(sDataFolder + "\\advancedcolor.xml"))
            {
                oAppearance.ImagePath = "splash2.jpg";
                bAdvancedColor = true;
            }

            this.oSplashControl = new SplashControler(sImages, oAppearance);
        }

        /// <summary>
        /// Setup the interfaces with the promo elements,
        /// the select product form, the select module
        /// form, the select folder form, the cart form,
        /// the Gift form, the print form, the album form,
        /// the terms of use form, the summary form, and 
        /// the main form of the program.
        /// </summary>
        private void loadViews()
        {
            // Setup the news page
            loadPromo();
            // Setup the VirtualTPV page
            loadVirtualTPV();
            // Setup the select product page
            loadSelectProduct(false);

            // Setup the select module page
            loadSelectModule(false);

            // Setup the select folder page
            loadSelectFolder();

            // Setup the cart page
            loadCart();

            // Setup the summary page
            loadSummary();

            // Setup the terms of use page
            loadTermsOfUse();

            // Setup the album page
            loadAlbum();

            // Setup the gift page
            loadGift();

            // Setup the composer page
            loadComposer();

            // Setup the print page
            loadPrint();

            // Setup the print project page
            loadPrintProduct();

            // Setup the more products page
            loadMoreProducts();
            
            // Setup the order output page
            loadOrderOutput();

            // Setup the main form
            loadForm();
        }

        /// <summary>
        /// Call to the iDeskActivationKey showDialog function
        /// </summary>
        /// <returns></returns>
        private bool loadActivationKey()
        {
            this.oActivationKeyControl = new iDeskActivationKeyController();
            this.oActivationKeyControl.strCaption = MyTranslator.Literal("ActivationKeyCaption");
            this.oActivationKeyControl.lblInfo = MyTranslator.Literal("ActivationKeyInfo");
            this.oActivationKeyControl.btnText = MyTranslator.Literal("accept");
            this.oActivationKeyControl.UseRetailKey = oConfig.UseRetailKey;
            this.oActivationKeyControl.btnAceptarClick += new KeyClosing(oActivationKeyControl_btnAceptarClick);
            this.oActivationKeyControl.onClosing += new KeyClosing(oActivationKeyControl_onClosing);
            // Show returns false when the key dialog is closed without being accepted.
            if (!this.oActivationKeyControl.Show())
                return false;
            return true;
        }

        /// <summary>
        /// Loads the Promo in the window navigator for the promo page,
        /// the appearance of the page is given by the PromoConfig.xml file.
        /// </summary>
        private void loadPromo()
        {
            // Setup the new promo navigator
            string sAppearance = Path.Combine(sDataFolder, @"Config\Promo\PromoConfig.xml");
            string sImages = Path.Combine(sDataFolder, @"Img");

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", sAppearance));
            
            // Load the Promo.
            fenvavik.EmbeddedNavigator.EmbeddedNavigatorAppearance oAppearance;
            
            try
            {
                oAppearance = (fenvavik.EmbeddedNavigator.EmbeddedNavigatorAppearance)fenvavik.utils.ConfigManager.Load(sAppearance, typeof(fenvavik.EmbeddedNavigator.EmbeddedNavigatorAppearance));
            }
            catch
            {
                throw new Exception(MyTranslator.Literal("MSGNoLoadPersonalView", sAppearance));
            }

            fenvavik.EmbeddedNavigator.EmbeddedNavigatorLocalization oNavigatorLocalization = new fenvavik.EmbeddedNavigator.EmbeddedNavigatorLocalization();
            oNavigatorLocalization = loadPromoLanguage(oNavigatorLocalization);

            this.oPromoControl = new fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler(sImages, oAppearance, oNavigatorLocalization, 10000);
            this.oPromoControl.documentComplete += new fenvavik.EmbeddedNavigator.EmbeddedNavigatorControler.DocumentCompleteHandler(this.Promo_documentComplete);
            this.oPromoControl.button1Clicked += new EventHandler(this.Promo_button1Clicked);
        }

        private fenvavik.EmbeddedNavigator.EmbeddedNavigatorLocalization loadPromoLanguage(fenvavik.EmbeddedNavigator.EmbeddedNavigatorLocalization oNavigatorLocalization)
        {
            // Only the button caption of the promo navigator is localized.
            oNavigatorLocalization.Button1Text = MyTranslator.Literal("next");
            return oNavigatorLocalization;
        }
    }
}
