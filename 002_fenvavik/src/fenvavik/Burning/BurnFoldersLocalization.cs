/*
 * Supplies default Spanish texts for the burning interface as public fields a caller can
 * overwrite. Assigning an instance to BurnController.Locales copies the texts into the controller
 * and passes the object to the options form. Placeholders in braces are filled with String.Format.
 */
using System.Resources;
using fenvavik.Burning;
using System.Windows.Forms;

namespace fenvavik.Burning
{
    /// <summary>
    /// Class to hold the localization properties for the BurnController class
    /// </summary>
    public class BurnFoldersLocalization
    {
        public string LocaleWaiting = "Esperando...";
        public string LocaleCancel = "Cancelar";
        public string LocaleInsertBlank = "Inserte un CD o DVD en blanco";
        public string LocaleInsert = "Inserte un {0} virgen...";
        public string LocaleNoBlank = "El disco insertado no es virgen, por favor inserte un {0} virgen";
        public string LocaleIncorrectDisk = "No se ha insertado el tipo de disco correcto, por favor inserte un {0} virgen";
        public string LocaleNoDisk = "No ha insertado ningún disco, por favor inserte un {0} virgen";
        public string LocaleBurnOptions = "Opciones de Grabación";
        public string LocaleDeleteAfterBurn = "Borrar pedidos tras grabar";
        public string LocaleCheckData = "Comprobar pedidos tras grabar";
        public string LocaleBurn = "Grabar";
        public string LocaleSelectUnit = "Seleccione unidad";
        public string LocaleDiskType = "Tipo de Disco";
        /// <summary>
        /// Formatted with the order count, the CD count and the DVD count. If formatting fails, the
        /// text is shown unformatted.
        /// </summary>
        public string LocaleWillBurn = "Se grabarán {0} pedidos en {1} CDs o {2} DVDs";
        public string LocaleCreatingCompilation = "Creando compilación";
        /// <summary>
        /// Filled with the selected disc type, the current disc number and the total. Image burns
        /// pass 1 and 1.
        /// </summary>
        public string LocaleBurning = "Grabando {0} {1}/{2}";
        public string LocaleBurnProgress = "Grabado [Formatted]";
        public string LocaleChecking = "Comprobando los archivos";
        /// <summary>
        /// These three lines are joined with line breaks into one Retry/Cancel prompt after a
        /// failed check. Retry burns the same compilation again.
        /// </summary>
        public string LocaleErrorWhileBurning = "Ha habido un error grabando el CD";
        public string LocaleErrorWhileBurning2 = "Pulse reintentar si quiere volver a grabar el CD";
        public string LocaleErrorWhileBurning3 = "Pulse cancelar si quiere guardar el pedido en el disco duro";
        public string LocaleCorrectFiles = "Archivos correctos";
        public string LocaleDeletingFiles = "Borrando pedidos";
        public string LocaleBurnOK = "Grabación Finalizada con éxito";
        /// <summary>
        /// Filled with the day, month, year, hour, minute and second of the burn start. The result
        /// names the disc's root folder, which the check then looks up.
        /// </summary>
        public string LocaleBurnFolder = "Grabación {0}-{1}-{2}T{3}-{4}-{5}";
        public string LocaleCheckingProgress = "Comprobado [Formatted]";
        public string LocaleDeletedProgress = "Borrado [Formatted]";
        public string LocaleFinalize = "Finalizando disco...";
        /// <summary>
        /// The controller copies this only after its construction ends. So the no-burner and
        /// too-big errors thrown during construction use the controller's own defaults.
        /// </summary>
        public string LocaleNoBurners = "No hay grabadoras disponibles";
        public string LocaleTooBigForCD = "Hay un pedido demasiado grande para ser grabado en un CD";
        public string LocaleTooBigForDVD = "Hay un pedido demasiado grande para ser grabado en un DVD";
        public string LocaleRolloInicial = "Seleccione la unidad y el tipo de disco para la grabación de su pedido y pulse el botón Grabar";
        public string LocaleGroupGrabar = "Grabación";
        public string LocaleErrorWhileCheck = "Por favor inserte el CD original para poder proceder a verificar los datos";

        
    }
}
