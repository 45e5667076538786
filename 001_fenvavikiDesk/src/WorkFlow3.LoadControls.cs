/*
 * Builds the workflow's views and loads its startup data during application start. The Summary,
 * Terms of Use, Print Product and Print loaders follow one pattern: they read an appearance object
 * from an XML file under sDataFolder\Config, fill a localization object with MyTranslator
 * literals, create the controller and subscribe its button events. The Album, Gift and Composer
 * loaders instead build the appearance in code from the Codecs, Material and Log folders and pass
 * the localization folder and language code. loadForm then docks each controller's Control into a
 * new iDeskForm, so those controllers, and oMessageBoxControl for loadPrint, must exist before it
 * runs. The database loaders choose between web services and the local store `bd` using oConfig
 * and bInternet, and they turn failures into System.Exception with a translated message.
 */
namespace fenvavik.iDesk
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using ActiveUp.Mail;
    using fenvavik.Splash;
    using fenvavik.EmbeddedNavigator;
    using fenvavik.iDeskAlbum;
    using fenvavik.iDeskPrint;
    using fenvavik.iDeskPrintProduct;
    using fenvavik.iDeskSummary;
    using fenvavik.iDeskTermsOfUse;
    using fenvavik.utils;
    using fenvavik.utils.MultiLanguage;
    using fenvavik.utils.Database;
    using fenvavik.utils.License;
    using fenvavik.utils.NetConnection;
    using fenvavik.OrderModel;
    using fenvavik.ManagementWebServices;
    using fenvavik.OrderWebServices;
    using fenvavik.OrderManager;
    using fenvavik.ProfessionalAlbumModel;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;

    public partial class WorkFlow3
    {
        #region Load Controls

        /// <summary>
        /// Builds the summary view. If the appearance cannot be loaded for any reason (missing
        /// file, bad XML or a wrong type from the cast), the catch-all replaces the error with a
        /// generic exception that carries the translated MSGNoLoadPersonalView text and the path,
        /// and the original exception is not kept. This must run before loadForm, which reads
        /// oSummaryControl.Control.
        /// </summary>
        private void loadSummary()
        {
            // Path.Combine adds the relative part after a separator, so a data folder of C:\Data
            // gives C:\Data\Config\Summary\SummaryConfig.xml.
            String SummaryConfigFilePath = Path.Combine(sDataFolder, "Config\\Summary\\SummaryConfig.xml");
            String sImagesDir = Path.Combine(sDataFolder, "Img");

            // The splash screen shows which file is being read, so a hang or failure during
            // startup can be traced to that path.
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", SummaryConfigFilePath));
            iDeskSummaryAppearance SummaryAppearance;
            try
            {

                // ConfigManager.Load returns an object that must be cast to the requested type. A
                // cast failure is caught by the same handler as a read failure.
                SummaryAppearance = (iDeskSummaryAppearance)ConfigManager.Load(SummaryConfigFilePath, typeof(iDeskSummaryAppearance));
            }
            catch
            {
                throw new System.Exception(MyTranslator.Literal("MSGNoLoadPersonalView", SummaryConfigFilePath));
            }

            iDeskSummaryLocalization SummaryLocalization = new iDeskSummaryLocalization();
            // The return value is not needed here because loadSummaryLanguage fills the instance
            // passed to it in place.
            loadSummaryLanguage(SummaryLocalization);

            oSummaryControl = new iDeskSummaryControler(sImagesDir, SummaryLocalization, SummaryAppearance);
            // The three right-hand buttons carry the labels set in loadSummaryLanguage: "finish",
            // "prev" and "print", in that order.
            oSummaryControl.ButtonRight1 += new EventHandler(Summary_ButtonRight1);
            oSummaryControl.ButtonRight2 += new EventHandler(Summary_ButtonRight2);
            oSummaryControl.ButtonRight3 += new EventHandler(Summary_ButtonRight3);
        }

        /// <summary>
        /// Assigns every summary label from a translator key and returns the same instance. Only
        /// the money pattern can come from somewhere other than the translator (see the
        /// userconfig.ini block).
        /// </summary>
        private iDeskSummaryLocalization loadSummaryLanguage(iDeskSummaryLocalization oSummaryLocalization)
        {
            oSummaryLocalization.LocaleButtonRight1 = MyTranslator.Literal("finish");
            oSummaryLocalization.LocaleButtonRight2 = MyTranslator.Literal("prev");
            oSummaryLocalization.LocaleButtonRight3 = MyTranslator.Literal("print");
            oSummaryLocalization.LocaleContentInfoPanel = MyTranslator.Literal("SummaryGenInfoPanelContent");
            oSummaryLocalization.LocaleDatosCliente = MyTranslator.Literal("SummaryGenCustomerData");
            oSummaryLocalization.LocaleDatosDeEnvio = MyTranslator.Literal("SummaryGenSendData");
            oSummaryLocalization.LocaleDatosFacturacion = MyTranslator.Literal("SummaryGenBillingData");
            oSummaryLocalization.LocaleDatosPago = MyTranslator.Literal("SummaryGenPaymentData");
            oSummaryLocalization.LocaleDatosRecogida = MyTranslator.Literal("SummaryGenPickPointData");
            oSummaryLocalization.LocaleDatosSeleccionados = MyTranslator.Literal("SummaryGenSelectedData");
            oSummaryLocalization.LocaleDetalleColumnsSheets = MyTranslator.Literal("SummaryGenSheets");
            oSummaryLocalization.LocaleDetalleColumnsCantidad = MyTranslator.Literal("SummaryGenQuantity");
            oSummaryLocalization.LocaleDetalleColumnsNombre = MyTranslator.Literal("SummaryGenName");
            oSummaryLocalization.LocaleDetalleColumnsPrecioPorUnidad = MyTranslator.Literal("SummaryGenUnitPrize");
            oSummaryLocalization.LocaleDetalleColumnsSubTotal = MyTranslator.Literal("SummaryGenSubTotal");
            oSummaryLocalization.LocaleDetalleProductos = MyTranslator.Literal("SummaryGenProducts");
            oSummaryLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oSummaryLocalization.LocaleMetodoDeEnvio = MyTranslator.Literal("SummaryGenSendMethod");
            oSummaryLocalization.LocaleMoneyPattern = MyTranslator.Literal("SummaryGenMoneyPattern");

            // Per-installation override: when userconfig.ini exists, its first line replaces the
            // translated money pattern. An empty file makes ReadLine return null, so the pattern
            // becomes null. Any I/O error is swallowed, and the translated pattern stays in place.
            try
            {
                if (System.IO.File.Exists(sDataFolder + "\\userconfig.ini"))
                {
                    using (System.IO.StreamReader ssrr = new System.IO.StreamReader(sDataFolder + "\\userconfig.ini"))
                    {
                        // Only the first line is read and it is used as-is, with no trimming or
                        // validation.
                        oSummaryLocalization.LocaleMoneyPattern = ssrr.ReadLine();
                    }
                }
            }
            catch { }

            // These labels are assigned after the override block, so their order relative to it
            // does not matter. Only LocaleMoneyPattern depends on running before the file read.
            oSummaryLocalization.LocaleOrderPanelNumberText = MyTranslator.Literal("SummaryGenYourOrderNumber");
            oSummaryLocalization.LocaleTelPattern = MyTranslator.Literal("SummaryGenTelPattern");
            oSummaryLocalization.LocaleTimePattern = MyTranslator.Literal("SummaryGenTimePattern");
            oSummaryLocalization.LocaleTitleInfoPanel = MyTranslator.Literal("SummaryGenInfoPanelTitle");
            oSummaryLocalization.LocaleTotal = MyTranslator.Literal("SummaryGenTotal");
            oSummaryLocalization.LocaleUndefined = MyTranslator.Literal("SummaryGenUndefined");
            oSummaryLocalization.LocaleProjectName = MyTranslator.Literal("SavedAlbumNameProject");
            oSummaryLocalization.LocalePickPointCost = MyTranslator.Literal("SummaryPickPointCostDescription");
            return oSummaryLocalization;
        }

        /// <summary>
        /// Builds the Terms of Use view with the same load-or-throw pattern as loadSummary. Load
        /// failures become a generic exception carrying MSGNoLoadPersonalView and the path.
        /// </summary>
        private void loadTermsOfUse()
        {
            String TermsOfUseConfigFilePath = Path.Combine(sDataFolder, "Config\\TermsOfUse\\TermsOfUseConfig.xml");
            String sImagesDir = Path.Combine(sDataFolder, "Img");

            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", TermsOfUseConfigFilePath));
            iDeskTermsOfUseAppearance TermsOfUseAppearance;
            try
            {
                TermsOfUseAppearance = (iDeskTermsOfUseAppearance)ConfigManager.Load(TermsOfUseConfigFilePath, typeof(iDeskTermsOfUseAppearance));
            }
            catch
            {
                throw new System.Exception(MyTranslator.Literal("MSGNoLoadPersonalView", TermsOfUseConfigFilePath));
            }

            iDeskTermsOfUseLocalization TermsOfUseLocalization = new iDeskTermsOfUseLocalization();
            loadTermsOfUseLanguage(TermsOfUseLocalization);

            // The argument order here is images folder, appearance, localization. The summary and
            // print-product controllers take localization before appearance, so check each
            // constructor's order when editing.
            oTermsOfUseControl = new iDeskTermsOfUseController(sImagesDir, TermsOfUseAppearance, TermsOfUseLocalization);
            // The two right-hand buttons are the "accept" and "cancel" buttons labelled in
            // loadTermsOfUseLanguage.
            oTermsOfUseControl.ButtonRight1 += new EventHandler(TermsOfUse_ButtonRight1);
            oTermsOfUseControl.ButtonRight2 += new EventHandler(TermsOfUse_ButtonRight2);
        }

        /// <summary>
        /// Fills the four Terms of Use labels in place and returns the same instance.
        /// </summary>
        private iDeskTermsOfUseLocalization loadTermsOfUseLanguage(iDeskTermsOfUseLocalization oTermsOfUseLocalization)
        {
            oTermsOfUseLocalization.LocaleButtonRight1 = MyTranslator.Literal("accept");
            oTermsOfUseLocalization.LocaleButtonRight2 = MyTranslator.Literal("cancel");
            oTermsOfUseLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oTermsOfUseLocalization.LocaleTitleTermsOfUse = MyTranslator.Literal("TermsOfUseGenTitle");

            return oTermsOfUseLocalization;
        }

        /// <summary>
        /// Builds the album editor. No XML config is read here: the appearance only receives the
        /// Codecs, Material and Log subfolders of sDataFolder, and the splash text is updated
        /// before each one.
        /// </summary>
        private void loadAlbum()
        {
            iDeskAlbumAppearance AlbumAppearance = new iDeskAlbumAppearance();

            String CodecsPath = Path.Combine(sDataFolder, "Codecs");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", CodecsPath));
            AlbumAppearance.CodecsFolder = CodecsPath;

            String MaterialPath = Path.Combine(sDataFolder, "Material");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", MaterialPath));
            AlbumAppearance.MaterialFolder = MaterialPath;

            String LogPath = Path.Combine(sDataFolder, "Log");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", LogPath));
            AlbumAppearance.LogFolder = LogPath;

            // The localization gets the Config\Localization folder and the currently selected
            // language code rather than pre-translated strings. Changing MyTranslator's language
            // after this call does not update the album.
            iDeskAlbumLocalization AlbumLocalization = new iDeskAlbumLocalization();
            AlbumLocalization.LanguageFolder = Path.Combine(sDataFolder, "Config\\Localization");
            AlbumLocalization.LanguageCode = MyTranslator.SelectedLangCode;

            oAlbumControl = new iDeskAlbumControler(AlbumAppearance, AlbumLocalization);
            // State changes of the album are reported through Album_StateChanged, the only event
            // wired for this view.
            oAlbumControl.StateChanged += new iDeskAlbumStateEventHandler(Album_StateChanged);
        }

        /// <summary>
        /// Builds the gift editor. It uses the same three folders and the same localization folder
        /// and language code as loadAlbum.
        /// </summary>
        private void loadGift()
        {
            iDeskGiftAppearance GiftAppearance = new iDeskGiftAppearance();

            String CodecsPath = Path.Combine(sDataFolder, "Codecs");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", CodecsPath));
            GiftAppearance.CodecsFolder = CodecsPath;

            String MaterialPath = Path.Combine(sDataFolder, "Material");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", MaterialPath));
            GiftAppearance.MaterialFolder = MaterialPath;

            String LogPath = Path.Combine(sDataFolder, "Log");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", LogPath));
            GiftAppearance.LogFolder = LogPath;

            iDeskGiftLocalization GiftLocalization = new iDeskGiftLocalization();
            GiftLocalization.LanguageFolder = Path.Combine(sDataFolder, "Config\\Localization");
            GiftLocalization.LanguageCode = MyTranslator.SelectedLangCode;

            oGiftControl = new iDeskGiftControler(GiftAppearance, GiftLocalization);
            // The gift view reports only state changes, through oGiftControl_StateChanged.
            oGiftControl.StateChanged += new iDeskGiftStateEventHandler(oGiftControl_StateChanged);
        }

        /// <summary>
        /// Builds the composer view the same way as loadAlbum and loadGift, from the Codecs,
        /// Material and Log folders and the current language code.
        /// </summary>
        private void loadComposer()
        {
            iDeskComposerAppearance CompAppearance = new iDeskComposerAppearance();

            String CodecsPath = Path.Combine(sDataFolder, "Codecs");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", CodecsPath));
            CompAppearance.CodecsFolder = CodecsPath;

            String MaterialPath = Path.Combine(sDataFolder, "Material");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", MaterialPath));
            CompAppearance.MaterialFolder = MaterialPath;

            String LogPath = Path.Combine(sDataFolder, "Log");
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingViews", LogPath));
            CompAppearance.LogFolder = LogPath;

            iDeskComposerLocalization CompLocalization = new iDeskComposerLocalization();
            CompLocalization.LanguageFolder = Path.Combine(sDataFolder, "Config\\Localization");
            CompLocalization.LanguageCode = MyTranslator.SelectedLangCode;

            oCompControl = new iDeskComposerControler(CompAppearance, CompLocalization);
            // The composer view reports only state changes, through oCompControl_StateChanged.
            oCompControl.StateChanged += new iDeskComposerStateEventHandler(oCompControl_StateChanged);
        }

        /// <summary>
        /// Builds the print-product selection view from Config\PrintProduct\PrintProductConfig.xml.
        /// Unlike the other XML loaders, it does not update the splash text.
        /// </summary>
        private void loadPrintProduct()
        {
            String sImagesDir = Path.Combine(sDataFolder, "Img");
            String PrintProductConfigFilePath = Path.Combine(sDataFolder, "Config\\PrintProduct\\PrintProductConfig.xml");

            // The null start value never reaches the constructor, because the catch block always
            // throws.
            iDeskPrintProductAppearance PrintProductAppearance = null;
            try
            {
                PrintProductAppearance = (iDeskPrintProductAppearance)ConfigManager.Load(PrintProductConfigFilePath, typeof(iDeskPrintProductAppearance));
            }
            catch
            {
                throw new System.Exception(MyTranslator.Literal("MSGNoLoadPersonalView", PrintProductConfigFilePath));
            }


            iDeskPrintProductLocalization PrintProductLocalization = new iDeskPrintProductLocalization();
            loadPrintProductLanguage(PrintProductLocalization);

            // The argument order here is images folder, localization, appearance, the same as the
            // summary controller.
            oPrintProductControl = new iDeskPrintProductController(sImagesDir, PrintProductLocalization, PrintProductAppearance);
            oPrintProductControl.ButtonRight1 += new EventHandler(DeskPrintProduct_ButtonRight1);
            oPrintProductControl.ButtonRight2 += new EventHandler(DeskPrintProduct_ButtonRight2);
        }

        /// <summary>
        /// Builds the photo print view from Config\iDeskPrint\iDeskPrintConfig.xml. It then creates
        /// fresh price, print and image tables, so calling it again discards anything stored in
        /// them.
        /// </summary>
        private void loadPrint()
        {
            String sImagesDir = Path.Combine(sDataFolder, "Img");
            String PrintConfigFilePath = Path.Combine(sDataFolder, "Config\\iDeskPrint\\iDeskPrintConfig.xml");

            iDeskPrintAppearance PrintAppearance;
            try
            {
                PrintAppearance = (iDeskPrintAppearance)ConfigManager.Load(PrintConfigFilePath, typeof(iDeskPrintAppearance));
            }
            catch
            {
                throw new System.Exception(MyTranslator.Literal("MSGNoLoadPersonalView", PrintConfigFilePath));
            }

            iDeskPrintLocalization PrintLocalization = new iDeskPrintLocalization();
            loadPrintLanguage(PrintLocalization);

            // oMessageBoxControl is passed in, so it must be created before this method runs.
            oPrintControl = new iDeskPrintController(sImagesDir, PrintAppearance, PrintLocalization, oMessageBoxControl);
			oPrintControl.ButtonRight1 += new EventHandler(DeskPrint_ButtonRight1);
			oPrintControl.ButtonRight2 += new EventHandler(DeskPrint_ButtonRight2);
            // Progress while images are processed is reported through DeskPrint_SetImageProgress.
            oPrintControl.SetImageProgress += new OnSetImageProgress(DeskPrint_SetImageProgress);

            // These three tables start empty on every call to loadPrint.
            hashPrices = new Hashtable();
            hashPrints = new Hashtable();
            hashImages = new Hashtable();
        }

        /// <summary>
        /// Fills the print-product labels. The paper-surface names map the translator keys
        /// PaperSurface2 to PaperSurface15 onto named properties, and the "other" surface uses the
        /// DowloadCatatalog_Unknown key.
        /// </summary>
        private iDeskPrintProductLocalization loadPrintProductLanguage(iDeskPrintProductLocalization oPrintProductLocalization)
        {
            oPrintProductLocalization.LocaleButtonRight1 = MyTranslator.Literal("accept");
            oPrintProductLocalization.LocaleButtonRight2 = MyTranslator.Literal("cancel");
            oPrintProductLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");
            oPrintProductLocalization.LocalePrintMargin = MyTranslator.Literal("PrintProduct_PrintMargin");
            oPrintProductLocalization.LocalePrintType = MyTranslator.Literal("PrintProduct_PrintType");
            oPrintProductLocalization.LocaleProducts = MyTranslator.Literal("PrintProduct_Products");
            oPrintProductLocalization.LocaleUserInfo_Default = MyTranslator.Literal("PrintProduct_UserInfo_Default");
            oPrintProductLocalization.LocaleUserInfo_PrintMargin = MyTranslator.Literal("PrintProduct_UserInfo_PrintMargin");
            oPrintProductLocalization.LocaleUserInfo_PrintType = MyTranslator.Literal("PrintProduct_UserInfo_PrintType");
            oPrintProductLocalization.LocaleUserInfo_Products = MyTranslator.Literal("PrintProduct_UserInfo_Products");

            // Each property name matches a fixed key. For example, LocalePaperMate reads
            // PaperSurface2 and LocalePaperSinplastificar reads PaperSurface15.
            oPrintProductLocalization.LocalePaperMate = MyTranslator.Literal("PaperSurface2");
            oPrintProductLocalization.LocalePaperSemimate = MyTranslator.Literal("PaperSurface3");
            oPrintProductLocalization.LocalePaperBrillo = MyTranslator.Literal("PaperSurface4");
            oPrintProductLocalization.LocalePaperSmoothluster = MyTranslator.Literal("PaperSurface5");
            oPrintProductLocalization.LocalePaperUltrasmoothhiluster = MyTranslator.Literal("PaperSurface6");
            oPrintProductLocalization.LocalePaperFinegrainedluster = MyTranslator.Literal("PaperSurface7");
            oPrintProductLocalization.LocalePaperSeda = MyTranslator.Literal("PaperSurface8");
            oPrintProductLocalization.LocalePaperLuster = MyTranslator.Literal("PaperSurface9");
            oPrintProductLocalization.LocalePaperDeepmate = MyTranslator.Literal("PaperSurface10");
            oPrintProductLocalization.LocalePaperHighgloss = MyTranslator.Literal("PaperSurface11");
            oPrintProductLocalization.LocalePaperMateseda = MyTranslator.Literal("PaperSurface12");
            oPrintProductLocalization.LocalePaperMetalico = MyTranslator.Literal("PaperSurface13");
            oPrintProductLocalization.LocalePaperDuratrans = MyTranslator.Literal("PaperSurface14");
            oPrintProductLocalization.LocalePaperSinplastificar = MyTranslator.Literal("PaperSurface15");
            oPrintProductLocalization.LocalePaperOtro = MyTranslator.Literal("DowloadCatatalog_Unknown");
			// The margin labels use the same "Margin" and "NoMargin" keys as loadPrintLanguage, so
			// both views show the same text.
			oPrintProductLocalization.LocalePaperNoMargin = MyTranslator.Literal("NoMargin");
			oPrintProductLocalization.LocalePaperMargin = MyTranslator.Literal("Margin");
			oPrintProductLocalization.LocaleSelectProduct = MyTranslator.Literal("PrintProduct_SelectProduct");

            return oPrintProductLocalization;
        }

        /// <summary>
        /// Fills the print view's labels, including two keyed lookup tables used by its grids:
        /// paper surface by number and adjust mode by code.
        /// </summary>
        private iDeskPrintLocalization loadPrintLanguage(iDeskPrintLocalization oPrintLocalization)
        {
            oPrintLocalization.LocaleButtonRight1 = MyTranslator.Literal("accept");
            oPrintLocalization.LocaleButtonRight2 = MyTranslator.Literal("cancel");
            oPrintLocalization.LocaleFenvavikRights = MyTranslator.Literal("FenvavikRights");

            #region headers of grids
            // The table is cleared first, so a second call does not try to add keys that already
            // exist.
            oPrintLocalization.LocalePapers.Clear();
            // The loop runs for i = 2 to 14, which gives 13 entries. Key 2 maps to the literal for
            // "PaperSurface2" and key 14 to "PaperSurface14".
            for (int i = 2; i < 15; i++)
                oPrintLocalization.LocalePapers.Add(i, MyTranslator.Literal(String.Format("PaperSurface{0}", i)));

            oPrintLocalization.LocaleAdjusts.Clear();
            // The adjust codes FREE, BESTFIT and FILL are used both as table keys and as
            // translator keys.
            oPrintLocalization.LocaleAdjusts.Add("FREE", MyTranslator.Literal("FREE"));
            oPrintLocalization.LocaleAdjusts.Add("BESTFIT", MyTranslator.Literal("BESTFIT"));
            oPrintLocalization.LocaleAdjusts.Add("FILL", MyTranslator.Literal("FILL"));

			oPrintLocalization.LocaleMargin = MyTranslator.Literal("Margin");
			oPrintLocalization.LocaleNoMargin = MyTranslator.Literal("NoMargin");

            // There are two price formats: one for the Infragistics grid and one for the view's
            // own price text.
            oPrintLocalization.LocaleInfragisticsPriceFormat = MyTranslator.Literal("LocaleInfragisticsPriceFormat");
            oPrintLocalization.LocalePriceFormat = MyTranslator.Literal("LocalePriceFormat");

            oPrintLocalization.LocaleNoSelectedAnyImage = MyTranslator.Literal("LocaleNoSelectedAnyImage");
            oPrintLocalization.LocaleYes = MyTranslator.Literal("LocaleYes");
            oPrintLocalization.LocaleNon = MyTranslator.Literal("LocaleNon");

            oPrintLocalization.LocaleDeleteImage = MyTranslator.Literal("LocaleDeleteImage");
            oPrintLocalization.LocaleDeleteSelectedImage = MyTranslator.Literal("LocaleDeleteSelectedImage");
            oPrintLocalization.LocaleDeleteAllImage = MyTranslator.Literal("LocaleDeleteAllImage");
            oPrintLocalization.LocaleNoQualityAll = MyTranslator.Literal("LocaleNoQualityAll");
            oPrintLocalization.LocaleNoQualitys = MyTranslator.Literal("LocaleNoQualitys");
            oPrintLocalization.LocaleOKQualityAll = MyTranslator.Literal("LocaleOKQualityAll");
            oPrintLocalization.LocaleOKQualitys = MyTranslator.Literal("LocaleOKQualitys");
            oPrintLocalization.LocaleNoQuantity = MyTranslator.Literal("LocaleNoQuantity");

            oPrintLocalization.LocaleSelect = MyTranslator.Literal("LocaleSelect");
            oPrintLocalization.LocaleDeleteImageButton = MyTranslator.Literal("LocaleDeleteImageButton");
            oPrintLocalization.LocaleModifyChart = MyTranslator.Literal("LocaleModifyChart");
            oPrintLocalization.LocaleSubtotalPrice = MyTranslator.Literal("LocaleSubtotalPrice");
            oPrintLocalization.LocaleSubtotalCopies = MyTranslator.Literal("LocaleSubtotalCopies");

            oPrintLocalization.LocalePaper = MyTranslator.Literal("LocalePaper");
            oPrintLocalization.LocaleCopias = MyTranslator.Literal("LocaleCopias");
            oPrintLocalization.LocalePrecio = MyTranslator.Literal("LocalePrecio");
            oPrintLocalization.LocaleAjuste = MyTranslator.Literal("LocaleAjuste");

            oPrintLocalization.LocaleTotalImages = MyTranslator.Literal("LocaleTotalImages");
            oPrintLocalization.LocaleTotalCopies = MyTranslator.Literal("LocaleTotalCopies");
            oPrintLocalization.LocaleTotalPrice = MyTranslator.Literal("LocaleTotalPrice");

            oPrintLocalization.LocalePaperType = MyTranslator.Literal("LocalePaperType");
            oPrintLocalization.LocaleTitle = MyTranslator.Literal("LocaleTitle");

            oPrintLocalization.LocaleAjuste2 = MyTranslator.Literal("LocaleAjuste2");
            oPrintLocalization.LocaleCopias2 = MyTranslator.Literal("LocaleCopias2");

            oPrintLocalization.LocaleSelectAll = MyTranslator.Literal("LocaleSelectAll");

            oPrintLocalization.LocaleAddCopies = MyTranslator.Literal("LocaleAddCopies");
            oPrintLocalization.LocaleDeleteCopies = MyTranslator.Literal("LocaleDeleteCopies");
            #endregion

            #region hellos
            oPrintLocalization.LocaleInfoPanelTitle = MyTranslator.Literal("LocaleInfoPanelTitle");
            oPrintLocalization.LocaleInfoPanelContent = MyTranslator.Literal("LocaleInfoPanelContent");

            oPrintLocalization.LocaleTamaño = MyTranslator.Literal("LocaleTamaño");
            oPrintLocalization.LocaleAccion = MyTranslator.Literal("LocaleAccion");
            oPrintLocalization.LocaleEliminar = MyTranslator.Literal("LocaleEliminar");
            // LocaleAceptar reuses the "accept" key, so it matches the text of the first
            // right-hand button.
            oPrintLocalization.LocaleAceptar = MyTranslator.Literal("accept");
            oPrintLocalization.LocalePedirCopias = MyTranslator.Literal("LocalePedirCopias");
            oPrintLocalization.LocaleAñadir = MyTranslator.Literal("LocaleAñadir");
            oPrintLocalization.LocaleSeleccionarTodas = MyTranslator.Literal("LocaleSeleccionarTodas");
            oPrintLocalization.LocaleDesseleccionarTodas = MyTranslator.Literal("LocaleDesseleccionarTodas");

            oPrintLocalization.LocaleInfoAccion = MyTranslator.Literal("LocaleInfoAccion");

            oPrintLocalization.LocaleSummaryTotal = MyTranslator.Literal("LocaleCopiesSummaryTotal");

            // LocaleInfoEdicion reuses the "LocaleTitle" key, so it always shows the same text as
            // LocaleTitle.
            oPrintLocalization.LocaleInfoEdicion = MyTranslator.Literal("LocaleTitle");
            #endregion

            return oPrintLocalization;
        }
        #endregion

        #region Load Form
        /// <summary>
        /// Creates the main window and docks the controls of twelve controllers into it. Every
        /// controller listed must already exist, or reading its Control property throws a
        /// NullReferenceException. hideViews is called before the window events are wired up.
        /// </summary>
        private void loadForm()
        {
            LoadMainForm();

            // Every view fills the whole client area of the same form, which is why hideViews is
            // called after all of them are added.
            LoadControl(oPromoControl.Control);
            LoadControl(oSelectModuleControl.Control);
            LoadControl(oVirtualTPVControl.Control);
            LoadControl(oSelectProductControl.Control);
            LoadControl(oSelectFolderControl.Control);
			LoadControl(oPrintControl.Control);
            LoadControl(oPrintProductControl.Control);

            LoadControl(oCartControl.Control);
            LoadControl(oSummaryControl.Control);
            LoadControl(oTermsOfUseControl.Control);
            LoadControl(oMoreProductsController.Control);
            LoadControl(oOutputController.Control);

            hideViews();

            myForm.Closing += new CancelEventHandler(myForm_Closing);
            myForm.DeviceChanged += new iDeskForm.delegateDeviceChanged(myForm_DeviceChanged);
            myForm.SizeChanged += new EventHandler(myForm_SizeChanged);
            // The minimum size equals the normal size set in LoadMainForm, so the window can be
            // maximized but never made smaller than 1024x768.
            myForm.MinimumSize = new Size(1024, 768);
        }

        /// <summary>
        /// Creación y configuracion de la ventana
        /// </summary>
        private void LoadMainForm()
        {
            // The form's title appends the executing assembly's version string directly to the
            // translated title literal. Any separator must come from the literal itself.
            myForm = new iDeskForm();

            //titulo de la ventana
            myForm.Text = MyTranslator.Literal("myFormTitle") + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            //tamaño que tendrá la ventana en modo normal
            myForm.Size = new System.Drawing.Size(1024, 768);

            //modo inicial de la ventana
            myForm.WindowState = FormWindowState.Maximized;

            //posición inicial de la ventana
            myForm.StartPosition = FormStartPosition.CenterScreen;


            //icono de la ventana
            myForm.Icon = new System.Drawing.Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("fenvavik.iDesk.App.ico"));


            // The form stays hidden after it is built, and it is shown later in the workflow.
            myForm.Hide();
        }

        /// <summary>
        /// Prepares one view for the main form. With DockStyle.Fill, layout sizes the control to
        /// the client area, and the location set here only applies until that layout runs.
        /// </summary>
        private void LoadControl(Control ctrl)
        {
            ctrl.Dock = DockStyle.Fill;
            ctrl.Location = new Point(0, 0);
            myForm.Controls.Add(ctrl);
        }
        #endregion

        #region Loads from Bbdd

        /// <summary>
        /// Loads reference data in a fixed order. When the activation key is used, the laboratory,
        /// dealer, retail and pick-point loads are skipped, while delivery and payment methods
        /// always load. An error from any of these loaders propagates without a message box.
        /// </summary>
        private void loadBD()
        {
            if (!oConfig.UseActivationKey)
            {
                loadLaboratoryData(false);
                loadDealerData(false);
                loadRetailData(false);
            }

            loadDeliveryMethodData();
            loadPaymentMethodData();

            //Solo cuando no arranca con KeyActivation.
            if (!oConfig.UseActivationKey)
            {
                loadPickPointData();
            }


            // Only an ApplicationException from loading the catalog triggers the "no internet on
            // first start" message. Other exception types pass through without it.
            try
            {
                loadProductsCatalog();
            }
            catch (System.ApplicationException ex)
            {
                // The message box uses myForm as its owner, so the form is expected to be built by
                // loadForm before this point.
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoInternetFirstStart"), MessageType.ConnectionActivation_Window1, MyTranslator.Literal("accept"));
                throw ex;
            }
        }

        /// <summary>
        /// Fills a Machine record with the license label "iDesk", the assembly version, the
        /// computer name and the MAC address. Any failure becomes a generic exception with
        /// MSGNoLoadData and "Machine".
        /// </summary>
        private void loadMachineData()
        {
            oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", "Machine"));

            try
            {
                Machine myMachine = new Machine();

                myMachine.MachineSoftwareLicense = "iDesk";
                myMachine.MachineSoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                myMachine.MachineComputerName = MachineUtils.GetMachineName();
                // The MAC address is looked up with the computer name read just before it, so
                // these two lines must keep this order.
                myMachine.MachineMac = MachineUtils.GetMacAddress(myMachine.MachineComputerName);
            }
            catch
            {
                throw new System.Exception(MyTranslator.Literal("MSGNoLoadData", "Machine"));
            }
        }

        /// <summary>
        /// Sets this.myLaboratory either from the management web service (when web services are
        /// enabled and bInternet is true) or from the local database. bActivationKey only
        /// suppresses the splash text.
        /// </summary>
        private void loadLaboratoryData(bool bActivationKey)
        {
            if (!bActivationKey) oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", "Laboratory"));

            if (oConfig.UseWebService && bInternet)
            {
                ManagementWebServices MWS;
                Laboratory myLaboratory;

                try
                {
                    MWS = new ManagementWebServices(oConfig.ManagementServicesUrl);
                    // Convert.ToUInt32 throws OverflowException for a negative dealer id. That
                    // error falls into the catch below and is reported as a service failure.
                    myLaboratory = MWS.getLaboratoryInfoByDealerID(Convert.ToUInt32(oConfig.DealerId));

                    // The field is set before the local save, so if saving fails the downloaded
                    // laboratory is still kept in memory.
                    this.myLaboratory = myLaboratory;
                }
                catch
                {
                    // The message names both the web service function and this method, which tells
                    // a service failure apart from a save failure.
                    throw new System.Exception(MyTranslator.Literal("MSGErrorManagementServiceFunction", "getLaboratoryInfoByDealerID", "loadLaboratoryData"));
                }

                try
                {
                    // The downloaded laboratory is written to the local database, which keeps the
                    // offline branch below supplied with data.
                    DealerManager.saveLaboratory(myLaboratory, bd);
                }
                catch
                {
                    throw new System.Exception(MyTranslator.Literal("MSGNoLoadData", "Laboratory"));
                }
            }
            else
            {
                fenvavik.ODBDManager.Laboratories.LaboratoryControl labC;
                Laboratory myLaboratory;

                try
                {
                    // Offline path: the laboratory is looked up in the local database by the
                    // configured dealer id.
                    labC = new fenvavik.ODBDManager.Laboratories.LaboratoryControl(bd);
                    myLaboratory = labC.findLaboratoryByDealerID(oConfig.DealerId);
                    this.myLaboratory = myLaboratory;
                }
                catch (Exception ex)
                {
                    throw new System.Exception(MyTranslator.Literal("MSGNoLoadData", "Laboratory"));
                }
            }
        }

        /// <summary>
        /// Follows the same two-path pattern as loadLaboratoryData for the dealer. The web path
        /// gets the dealer from the order web service and saves it to the local database. The other
        /// path looks it up locally by dealer id.
        /// </summary>
        private void loadDealerData(bool bActivationKey)
        {
            if (!bActivationKey) oSplashControl.setText(MyTranslator.Literal("MSGLoadingData", "Dealer"));

            if (oConfig.UseWebService && bInternet)
            {
                OrderWebServices OWS;
                Dealer myDealer;

                try
                {
                    OWS = new OrderWebServices(oConfig.OrderServicesUrl);
                    myDealer = OWS.getDealerInfo((uint)oConfig.DealerId);
                }
                catch
                {
                    // Failures in creating the service client or in the call itself are both
                    // reported as an error of getDealerInfo within loadDealerData.
                    throw new System.Exception(MyTranslator.Literal("MSGErrorOrderServiceFunction", "getDealerInfo", "loadDealerData"));
                }

                try
                {
                    // A save failure is reported with MSGNoLoadData for "Dealer", separately from
                    // the service error above.
                    DealerManager.saveDealer(myDealer, bd);
                }
                catch
                {
                    throw new System.Exception(MyTranslator.Literal("MSGNoLoadData", "Dealer"));
                }
            }
            else
            {
                fenvavik.ODBDManager.Dealers.DealerControl dc;
                Dealer myDealer;
                try
                {
                    // Any failure in the local lookup becomes the same generic MSGNoLoadData
                    // "Dealer" exception, and the original exception is dropped.
                    dc = new fenvavik.ODBDManager.Dealers.DealerControl(bd);
                    myDealer = dc.findDealerByID(oConfig.DealerId);
                }
                catch (Exception ex)
                {
                    throw new System.Exception(MyTranslator.Literal("MSGNoLoadData", "Dealer"));
                }
            }
        }

        #endregion
    }
}
