/*
 * Holds the desk application's shared compile-time constants: a Jet OLE DB connection string
 * template, culture and resource names, pick/send and order-status codes, and relative paths to
 * configuration XML, images, codecs, help and output folders. Several values are composite format
 * strings that callers fill with String.Format. The folder constants that end in a backslash can
 * be joined to a file name by plain concatenation. Because these are const, each value is copied
 * into every compiled caller, so a change needs the assemblies that use it rebuilt.
 */
namespace fenvavik.iDesk.Constants
{
	/// <summary>
	/// Summary description for iDeskConstants.
	/// </summary>
	public class iDeskConstants
	{
		public const int IDESK_SOFTWARE = 1;
		public const string IDESK_MACHINE_SOFTWARELICENSE = "iDesk";
		/// <summary>
		/// Format string whose {0} takes the database file path; the provider name is quoted inside
		/// the literal, so edits must keep the escaped quotes.
		/// </summary>
		public const string IDESK_BBDD = "Data Source={0};Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER";
		/// <summary>
		/// Culture name in language-region form, as CultureInfo accepts it.
		/// </summary>
		public const string IDESK_DEFAULT_LANGUAGE = "es-ES";
		public const string IDESK_LANGUAGES_PATH = "fenvavik.iDeskLanguage.Languages.IDESKResource";
		/// <summary>
		/// Equals IDESK_PICKORSEND_PICK, so the default compares equal to the pick value.
		/// </summary>
		public const string IDESK_DEFAULT_PICKORSEND = "PICK";
		public const string IDESK_PICKORSEND_PICK = "PICK";
		public const string IDESK_PICKORSEND_SEND = "SEND";
		/// <summary>
		/// Order status codes run from 1 to 11 with no repeats; code that maps status values needs
		/// an entry for each of the eleven.
		/// </summary>
		public const int IDESK_ORDER_STATUS_TO_PROCESS = 1;
		public const int IDESK_ORDER_STATUS_ERROR = 2;
		public const int IDESK_ORDER_STATUS_IN_PROCESS = 3;
		public const int IDESK_ORDER_STATUS_PROCESSED = 4;
		public const int IDESK_ORDER_STATUS_CANCELLED = 5;
		//Nuevo Estado. Pedido Recibido pero no Pagado
		public const int IDESK_ORDER_STATUS_NOT_PAID = 6;
		//Nuevo Estado. Pedido Recibido, pagado pero no paa/ supera los chequeos objetivos ("impaginadora") bonos, etc
		public const int IDESK_ORDER_STATUS_PAID = 7;
		//Nuevo Estado. Pedido Recibido pero Cerrado (Cerramos para poder pasar al pago Redsys
		public const int IDESK_ORDER_STATUS_CLOSED = 8;
		//Nuevo Estado. Pedido Creado
		public const int IDESK_ORDER_STATUS_CREATED = 9;
		//Nuevo Estado. Pedido confirmado para su envio
		public const int IDESK_ORDER_STATUS_CONFIRMED = 10;
		//Nuevo Estado. Pedido en envio
		public const int IDESK_ORDER_STATUS_SENDING = 11;

		/// <summary>
		/// The only absolute path here; every other path is relative and needs a base folder put in
		/// front of it.
		/// </summary>
		public const string IDESK_DEBUG_FOLDER = "o:\\";
		public const string IDESK_FILE_PATH_LOCALE_XML = @"Config\Localization\Localization.xml";
		/// <summary>
		/// These four folder names end in a backslash, so a file name can be appended directly;
		/// IDESK_ORDER_FOLDER below has no trailing separator.
		/// </summary>
		public const string IDESK_WORK_FOLDER = @"WorkFolder\"; 
		public const string IDESK_SEND_FOLDER = @"Orders\";
		public const string IDESK_PRINT_FOLDER = @"SendPrint\";
        public const string IDESK_PDF_FOLDER = @"SendPDF\";
        public const string IDESK_IOF_FILE = "iof.xml";
        public const string IDESK_ORDER_FOLDER = "Pedido";

		/// <summary>
		/// {0} fills one folder level between Help and the file name, so formatting needs one
		/// argument.
		/// </summary>
		public const string IDESK_FILE_PATH_HELP = @"Help\{0}\CPHelp.chm";
		public const string IDESK_FOLDER_PATH_IMAGES = @"Img";
		public const string IDESK_FOLDER_PATH_COMMON_IMAGES = @"Img\Common";
		public const string IDESK_FOLDER_PATH_LEAD_CODECS = @"Codecs";
		public const string IDESK_FOLDER_PATH_CATALOG = @"Catalogo";
		
		public const string IDESK_FILE_PATH_CONFIG_XML = @"Config\config.xml";
		public const string IDESK_FILE_PATH_CONFIGLOCK_XML = @"ConfigLock\configLock.xml";
		public const string IDESK_CRYPT_WORD_CONFIG_XML = "CRYPT_WORD_PLACEHOLDER";

		public const string IDESK_FILE_PATH_MESSAGEBOX_CONFIG_XML = @"Config\MessageBoxes\MessageBoxConfig.xml";
		public const string IDESK_FOLDER_PATH_MESSAGEBOX_IMAGES = @"Img\MessageBoxes";

		public const string IDESK_FILE_PATH_SPLASH_CONFIG_XML = @"Config\Splash\SplashConfig.xml";
		public const string IDESK_FOLDER_PATH_SPLASH_IMAGES = @"Img\Splash";

		public const string IDESK_FILE_PATH_DOWNLOADCATALOG_CONFIG_XML = @"Config\DownloadCatalog\DownloadCatalogConfig.xml";
		public const string IDESK_FOLDER_PATH_DOWNLOADCATALOG_IMAGES = @"Img\DownloadCatalog";

		public const string IDESK_FILE_PATH_PROMO_CONFIG_XML = @"Config\Promo\PromoConfig.xml";

		public const string IDESK_FILE_PATH_VIRTUALTPV_CONFIG_XML = @"Config\VirtualTPV\VirtualTPVConfig.xml";

		public const string IDESK_FILE_PATH_SELECTPRODUCT_CONFIG_XML = @"Config\SelectProduct\SelectProductConfig.xml";

		public const string IDESK_FILE_PATH_SELECTFOLDER_CONFIG_XML = @"Config\SelectFolder\SelectFolder.xml";

		public const string IDESk_FILE_PATH_CART_CONFIG_XML = @"Config\Cart\Cart.xml";

		public const string IDESK_FILE_PATH_SUMMARY_CONFIG_XML = @"Config\Summary\SummaryConfig.xml";

		public const string IDESK_FILE_PATH_TERMSOFUSE_CONFIG_XML = @"Config\TermsOfUse\TermsOfUseConfig.xml";

		/// <summary>
		/// The album, gift and composer groups hold identical values but are separate constants, so
		/// changing one group leaves the others as they are.
		/// </summary>
		public const string IDESK_FOLDER_PATH_ALBUM_LANGUAGES = @"Config\Localization";
		public const string IDESK_FOLDER_PATH_ALBUM_LEAD_CODECS = @"Codecs";
		public const string IDESK_FOLDER_PATH_ALBUM_MATERIAL = @"Material";
		public const string IDESK_FOLDER_PATH_ALBUM_LOG = @"Log";

		public const string IDESK_FOLDER_PATH_GIFT_LANGUAGES = @"Config\Localization";
		public const string IDESK_FOLDER_PATH_GIFT_LEAD_CODECS = @"Codecs";
		public const string IDESK_FOLDER_PATH_GIFT_MATERIAL = @"Material";
		public const string IDESK_FOLDER_PATH_GIFT_LOG = @"Log";

		public const string IDESK_FOLDER_PATH_COMPOSER_LANGUAGES = @"Config\Localization";
		public const string IDESK_FOLDER_PATH_COMPOSER_LEAD_CODECS = @"Codecs";
		public const string IDESK_FOLDER_PATH_COMPOSER_MATERIAL = @"Material";
		public const string IDESK_FOLDER_PATH_COMPOSER_LOG = @"Log";

		public const string IDESK_FILE_PATH_PRINT_CONFIG_XML = @"Config\iDeskPrint\iDeskPrintConfig.xml";

		public const string IDESK_FILE_PATH_PRINTPRODUCT_CONFIG_XML = @"Config\PrintProduct\PrintProductConfig.xml";

		public const string IDESK_FILE_PATH_SELECTMODULE_CONFIG_XML = @"Config\SelectModule\iDeskSelectModule.xml";

		public const string IDESK_FILE_PATH_ORDEROUTPUT_CONFIG_XML = @"Config\OrderOutput\OrderOutputConfig.xml";

		public const string IDESK_FILE_PATH_MOREPRODUCTS_CONFIG_XML = @"Config\MoreProducts\MoreProductsConfig.xml";

		/// <summary>
		/// {0:D8} zero-pads an integer to eight digits and {1} is appended as given; for example 42
		/// with ".jpg" gives imx00000042.jpg, and a value above 99999999 yields more than eight
		/// digits.
		/// </summary>
		public const string IDESK_IMAGE_PATTERN = "imx{0:D8}{1}";
		
		public const string IDESK_INTERNAL_CRYPTWORD = "CRYPT_WORD_PLACEHOLDER";
	}
}
