/*
 * Finishes an order in the desk workflow. sendOrder saves the IOF, trims the order folder to the
 * images its frames use and rescales them for print products. It then hands the folder to the
 * configured send method (FTP, CD or folder, local folder, print or PDF) and records in
 * myOrder.IOFPath where the output went. Status changes go through updateOrder and
 * changeOrderStatus, and a false from either stops the send early. On success the working folder
 * is removed unless it still holds order.xml, and the UI returns to product selection through
 * showSelectProduct.
 */
#region

using fenvavik.utils;
using fenvavik.utils.FileManagement;
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Management;
using System.Windows.Forms;

using fenvavik.Burning;
using fenvavik.OrderModel;
using fenvavik.ProductModel.Products;
using fenvavik.utils.MultiLanguage;
using fenvavik.utils.SendOrder;
using fenvavik.utils.Image;
using fenvavik.iDeskOrderOutput;

using ActiveUp.Mail;
using ActiveUp.Mail.Smtp;
using Fenvavik.ImageAlbum.Catalogacion.Imagenes;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using fenvavik.iDesk.Constants;

#endregion

namespace fenvavik.iDesk
{
    #region

    #endregion

    /// <summary>
    ///   Control del flujo del ImageDesk
    /// </summary>
    public partial class WorkFlow3
    {
        /// <summary>
        /// Only PRINT is compared, in sendOrder, where it decides whether kept images are rescaled
        /// by OptimizePhoto before sending.
        /// </summary>
        private enum ModuleSelection
        {
            PRINT,
            ALBUMCOMPOSERGIFT,
            UPLOAD
        }

        /// <summary>
        /// Static, so one counter is shared by every WorkFlow3 instance rather than kept per
        /// workflow.
        /// </summary>
        private static int iRetryOrder = 0;

        /// <summary>
        /// bEstadoPendientePago picks the status that updateOrder sends: NOT_PAID when true,
        /// SENDING otherwise. The folder sDataFolder\Orders\&lt;DealerOrderNumber&gt; must exist,
        /// because Directory.GetFiles below is outside any try and throws if it is missing.
        /// </summary>
        private void sendOrder(bool bEstadoPendientePago = false)
        {
            // The progress window is opened and moved to 50 before saveIOF and the per-file pass,
            // so the user sees activity during the slow file work.
            oMessageBoxProgressBar.ShowProgress(null, MyTranslator.Literal("MSGRegistrandoPedido", myOrder.DealerOrderNumber), true);
            oMessageBoxProgressBar.Progress = 0;
            oMessageBoxProgressBar.ShowWindow();
            oMessageBoxProgressBar.Progress = 50;

            //Se realiza el guardado previo del fichero IOF dentro de la carpeta que se ha creado anteriormente, antes de preparar las carpetas Order, SendOrder y SendCD.
            saveIOF();
            bool present;
            // For DealerOrderNumber "A123" this gives sDataFolder\Orders\A123; Path.Combine adds
            // the separator after sDataFolder.
            string folder = Path.Combine(sDataFolder, "Orders\\" + myOrder.DealerOrderNumber);
            // Only files at the top level are listed, so subfolders of the order folder are never
            // pruned or rescaled.
            string[] files = Directory.GetFiles(folder);

            // Files ending in .xml, such as the IOF just saved, are always kept; every other file
            // must match a frame or it is deleted.
            for (int i = 0; i < files.Length; i++)
            {
                if (Path.GetExtension(files[i]) != ".xml")
                {
                    present = false;
                    // After the break, frame holds the matching frame for OptimizePhoto. With no
                    // match it holds the last frame checked, but present stays false, so it is not
                    // used.
                    Frame frame = null;
                    for (int j = 0; j < myOrder.FrameList.Length; j++)
                    {
                        frame = myOrder.FrameList[j];
                        // The == test is ordinal and case-sensitive on the file name with
                        // extension: a file "IMG1.jpg" does not match ImageID "img1.jpg" and would
                        // be deleted.
                        if (frame.ImageID == Path.GetFileName(files[i]))
                        {
                            present = true;
                            break;
                        }
                    }

                    // Each file has its own try, so a delete or rescale that throws skips only
                    // that file and the loop goes on.
                    try
                    {
                        if (!present)
                        {
                            File.Delete(files[i]);
                        }
                        else
                        {
                            if (mySelection == ModuleSelection.PRINT)
                            {
                                OptimizePhoto(files[i], frame, myOrder);
                            }
                        }
                    }
                    catch
                    {
                        //si no se puede borrar las fotos son las de miniaturas en caso exista que se generan para visualizar en las ventanas
                        //no hacemos nada ya que no influye en el proceso de pedido final
                    }
                }
            }
            //Se comprueba como se quiere mandar las fotos dependiendo del Config.SendMethod creando carpetas dentro de Directory Data
            //tipo: WorkFolder\\order, SendCD\\order, etc...
            //dependiendo del "SendMethod" del config_idesk.xml
            if (oConfig.SendMethod == enumSendMethods.FTP)
            {
                try
                {
                    // A false from updateOrder returns before the copy, so nothing reaches
                    // SendOrders and the later cleanup and reset do not run.
                    if (!updateOrder((byte)(bEstadoPendientePago ? iDeskConstants.IDESK_ORDER_STATUS_NOT_PAID : iDeskConstants.IDESK_ORDER_STATUS_SENDING))) //Estado WAITING_PAYMENT o Pedido recibido (En proceso)
                    {
                        return;
                    }

                    // Copies the whole order folder, including the xml files, into
                    // sDataFolder\SendOrders\<number>.
                    FileManager.copyDirectory(folder, sDataFolder + "\\SendOrders\\" + myOrder.DealerOrderNumber);
                    myOrder.IOFPath = sDataFolder + "SendOrders\\" + myOrder.DealerOrderNumber;

                    // The summary is shown and the progress window closed before the FTP dialog,
                    // because ShowDialog is modal and blocks here until the user closes it.
                    oSummaryControl.Show();
                    oMessageBoxProgressBar.Progress = 100;
                    oMessageBoxProgressBar.CloseProgress();
                    oMessageBoxProgressBar.CloseProgress2();
                    if (ftpSend != null)
                    {
                        // When ftpSend exists, IOFPath is set back to the source Orders folder
                        // before the dialog opens, replacing the SendOrders path set just above.
                        myOrder.IOFPath = folder;
                        ftpSend.StartPosition = FormStartPosition.CenterScreen;
                        ftpSend.ShowDialog(myForm);
                    }
                }
                catch
                {
                    // Any exception in this branch (status update, copy or dialog) shows the
                    // connection error and returns, skipping the folder cleanup and the reset for
                    // a new order.
                    oMessageBoxProgressBar.CloseProgress();
                    oMessageBoxProgressBar.CloseProgress2();
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGErrorOrderServiceConnection"), MessageType.Error,
                                                  MyTranslator.Literal("accept"));
                    return;
                }
            }
            else if (oConfig.SendMethod == enumSendMethods.CDROM)
            {
                iDeskOrderOutputLocalization oTranslateOrderOutput;

                try
                {
                    oTranslateOrderOutput = new iDeskOrderOutputLocalization();

                    // CDROM and Online
                    if (oConfig.UseWebService && bInternet)
                    {
                        if (!updateOrder((byte)(bEstadoPendientePago ? iDeskConstants.IDESK_ORDER_STATUS_NOT_PAID : iDeskConstants.IDESK_ORDER_STATUS_SENDING))) //Estado WAITING_PAYMENT o Pedido recibido (En proceso) 
                        {
                            return;
                        }
                    }


                    oSummaryControl.Show();
                    oMessageBoxProgressBar.Progress = 100;
                    oMessageBoxProgressBar.CloseProgress();
                    oMessageBoxProgressBar.CloseProgress2();

                    // selected is read right after Show, so the output type chosen in this control
                    // decides which of the two branches below runs; any other value runs neither.
                    oOutputController.Show();

                    // CDROM
                    if (oOutputController.selected == OutputTypes.CDRom)
                    {

                        if (!Directory.Exists(sDataFolder + "SendCD\\"))
                        {
                            Directory.CreateDirectory(sDataFolder + "SendCD\\");
                        }
                        // The order goes to SendCD\<number> for burning and also to a folder of
                        // the same name on the user's desktop.
                        FileManager.copyDirectory(folder, sDataFolder + "SendCD\\" + myOrder.DealerOrderNumber);
                        FileManager.copyDirectory(folder,Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)+@"\"+ myOrder.DealerOrderNumber);

                        myOrder.IOFPath = sDataFolder + "SendCD\\" + myOrder.DealerOrderNumber;

                        burnLocalization = new BurnFoldersLocalization();
                        burnLocalization = loadCDLanguage(burnLocalization);
                        string burnPath = sDataFolder + "SendCD\\" + myOrder.DealerOrderNumber;

                        // The burner gets a single source folder, the SendCD copy, not the Orders
                        // folder.
                        burnControl = new BurnController(new string[] { burnPath },
                                                         burnLocalization, BurnControllerOptions.CloseControl,true);
                        // The DialogResult decides the outcome. OK moves the order to TO_PROCESS
                        // and raises ftpSend_OnOrderSended when online. None returns at once. Any
                        // other result marks the order with status 8 when online.
                        burnDialog = burnControl.StartBurn();

                        if (DialogResult.OK == burnDialog)
                        {
                            if (oConfig.UseWebService && bInternet)
                            {
                                if (!changeOrderStatus(myOrder.DealerOrderNumber, iDeskConstants.IDESK_ORDER_STATUS_TO_PROCESS))
                                {
                                    return;
                                }
                                // Called with true only after changeOrderStatus succeeded; if that
                                // fails the method returns before this call.
                                ftpSend_OnOrderSended(true, myOrder.DealerOrderNumber);
                            }
                        }
                        else if (burnDialog == DialogResult.None)
                        {
                            // Returning here skips oOutputController.Dispose, the progress close
                            // and the working-folder cleanup.
                            return;
                        }
                        else if (oConfig.UseWebService && bInternet)
                        {
                            //marcamos el pedido como error
                            if (!changeOrderStatus(myOrder.DealerOrderNumber, 8))
                            {
                                return;
                            }
                        }
                    }
                    // Carpeta
                    else if (oOutputController.selected == OutputTypes.Folder)
                    {
                        string savePath = "";
                        // A new dialog starts with an empty SelectedPath, which is what lets the
                        // loop below keep asking until a path is chosen or the dialog is
                        // cancelled.
                        FolderBrowserDialog dialog = new FolderBrowserDialog();

                        // This loops until a path is picked. A cancelled dialog ends the loop with an
                        // empty path, and the order goes to the desktop just below.
                        while (dialog.SelectedPath == "")
                        {
                            if (dialog.ShowDialog() != DialogResult.OK)
                                break;
                        }
                        if (dialog.SelectedPath == "")
                        {
                            savePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        }
                        else
                        {
                            savePath = dialog.SelectedPath;
                        }
                        // For savePath "D:\Out" and number "A123" the copy lands in D:\Out\A123.
                        FileManager.copyDirectory(folder, savePath + "\\" + myOrder.DealerOrderNumber);

                        // end.xml is written in the source order folder, not in the copy.
                        File.Create(folder + "\\end.xml").Close();
                        ftpSend.HistorialDirectorios();
                        myOrder.IOFPath = savePath + "\\" + myOrder.DealerOrderNumber;

                        // Unlike the CD branch, this status change is not guarded by UseWebService
                        // or bInternet, so it is attempted whenever the folder output is chosen.
                        if (!changeOrderStatus(myOrder.DealerOrderNumber, iDeskConstants.IDESK_ORDER_STATUS_TO_PROCESS))
                        {
                            return;
                        }
                    }
                    // Reached only when neither output branch returned early.
                    oOutputController.Dispose();
                }
                catch
                {
                    // Every exception in the CD branch, including one raised by the folder output,
                    // shows the same MSGNoBurnOrder message and returns without cleanup.
                    oMessageBoxProgressBar.CloseProgress();
                    oMessageBoxProgressBar.CloseProgress2();
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoBurnOrder"), MessageType.Error,
                                                  MyTranslator.Literal("accept"));
                    return;
                }
            }
            else if (oConfig.SendMethod == enumSendMethods.FOLDER)
            {
                // FOLDER sends no status and opens no dialog: it copies the order to
                // SendFolder\<number> and records that path.
                if (!Directory.Exists(sDataFolder + "SendFolder\\"))
                {
                    Directory.CreateDirectory(sDataFolder + "SendFolder\\");
                }
                FileManager.copyDirectory(folder, sDataFolder + "\\SendFolder\\" + myOrder.DealerOrderNumber);

                myOrder.IOFPath = sDataFolder + "SendFolder\\" + myOrder.DealerOrderNumber;
            }
            else if (oConfig.SendMethod == enumSendMethods.PRINT)
            {
                // The IOF is written again into the order folder just before the copy, so
                // SendPrint receives the current order data.
                fenvavik.OrderManager.OrderManager.saveIOF(folder + @"\iof.xml", myOrder, "", false);
                FileManager.copyDirectory(folder, sDataFolder + "SendPrint\\" + myOrder.DealerOrderNumber);
                myOrder.IOFPath = sDataFolder + "SendPrint\\" + myOrder.DealerOrderNumber;

                ftpSend.StartPosition = FormStartPosition.CenterScreen;
                // Show is modeless, so the method goes straight on to the cleanup and reset while
                // this window stays open.
                ftpSend.Show();
            }
            else if (oConfig.SendMethod == enumSendMethods.PDF)
            {
                // Same steps as PRINT, with SendPDF as the target folder.
                fenvavik.OrderManager.OrderManager.saveIOF(folder + @"\iof.xml", myOrder, "", false);
                FileManager.copyDirectory(folder, sDataFolder + "SendPDF\\" + myOrder.DealerOrderNumber);
                myOrder.IOFPath = sDataFolder + "SendPDF\\" + myOrder.DealerOrderNumber;

                ftpSend.StartPosition = FormStartPosition.CenterScreen;
                ftpSend.Show();
            }
            else
            {
                // Any SendMethod not handled above ends here with an error, before cleanup,
                // leaving the order folder as pruned and rescaled above.
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoSendOrder"), MessageType.Error,
                                              MyTranslator.Literal("accept"));
                return;
            }

            // Reached after a finished FTP, CD or folder, FOLDER, PRINT or PDF branch; closing
            // again is harmless after the FTP and CD branches already closed the window.
            oMessageBoxProgressBar.Progress = 100;
            oMessageBoxProgressBar.CloseProgress();
            oMessageBoxProgressBar.CloseProgress2();
            //borramos la carpeta donde se hacen las operaciones
            try
            {
                string workpath = Path.Combine(sDataFolder, "WorkFolder\\" + myOrder.DealerOrderNumber);
                // The working folder is deleted recursively only when it holds no order.xml, so a
                // folder that still has a saved order is kept.
                if (Directory.Exists(workpath) && !File.Exists(workpath + "\\order.xml"))
                {
                    Directory.Delete(workpath, true);
                }
            }
            catch (Exception e)
            {
                //la carpeta estara en uso y no se podra borrar...no hacemos nada;
                string es = e.Message;
            }

            //preparativos para un nuevo pedido
            oSummaryControl.Hide();
            // These resets clear the printed images and the folder selection so the next order
            // starts empty, then the product choice is shown again.
            oPrintControl.ClearImages();

            oSelectFolderControl.Reset();

            showSelectProduct();
        }

        /// <summary>
        /// For each job that uses frame f (FrameInternalID equal to f.FrameID), looks up the
        /// product's MinDPI and NivelOptimizacion and rescales the file in place to the job's print
        /// size with the FILL mode. An image used by several jobs is rescaled once per job, each
        /// pass working on the previous result. The two tables cache product values for one call
        /// only.
        /// </summary>
        private void OptimizePhoto(string path, Frame f, Order order)
        {
            int minDPI = 0;
            int optLevel = 0;
            double printWidth = 0;
            double printHeight = 0;

            Hashtable productosDpi = new Hashtable();
            Hashtable productosOptMail = new Hashtable();

            foreach (Job j in order.JobList)
            {
                foreach (FramesJob fj in j.FramesJobList)
                {
                    if (fj.FrameInternalID == f.FrameID)
                    {
                        printWidth = j.PrintWidth;
                        printHeight = j.PrintHeight;

                        // If no Print has this product code, nothing is cached and minDPI and
                        // optLevel keep their earlier values (0 on the first job) for the rescale
                        // below.
                        if (!productosDpi.ContainsKey(j.LocalProductCode))
                        {
                            foreach (Print p in this.myPrints)
                            {
                                if (p.CodigoProducto == j.LocalProductCode)
                                {
                                    minDPI = p.MinDPI;
                                    optLevel = p.NivelOptimizacion;
                                    productosDpi.Add(p.CodigoProducto, minDPI);
                                    productosOptMail.Add(p.CodigoProducto, optLevel);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            minDPI = (int)productosDpi[j.LocalProductCode];
                            optLevel = (int)productosOptMail[j.LocalProductCode];
                        }

                        // NivelOptimizacion from 0 to 100 maps to 255 down to 2. For example, 100
                        // gives 2, 50 gives 2 + floor(126.5) = 128, and 0 gives 2 + 253 = 255.
                        int optimization = 2 + (int)Math.Floor(2.53 * (100 - optLevel));
                        imgProc.IDeskRescalePrint(path, path, minDPI, optimization, printWidth, printHeight, "FILL");
                    }
                }
            }
        }

        /// <summary>
        /// Loads the catalog as an InfoPictureList and returns its item count, which is the
        /// zero-based index an image appended next would take.
        /// </summary>
        private int GetNextImage(string catalog)
        {
            //cargamos el total de imagenes
            InfoPictureList lista = (InfoPictureList)ConfigManager.Load(catalog, typeof(InfoPictureList));
            return lista.Items.Length;
        }

        /// <summary>
        /// While products are not loaded, the module selector is shown disabled. Otherwise copies
        /// are disabled when there are no prints, and the copies, albums and load-album options are
        /// switched according to which product lists are non-empty. Options a branch does not set
        /// keep their previous values.
        /// </summary>
        private void showSelectProduct()
        {
            if (!productsLoad)
            {
                oSelectModuleControl.Enabled = false;
            }
            else
            {
                oSelectModuleControl.Enabled = true;
                oSelectModuleControl.DisableCopias = myPrints.Length == 0;

                // In the first test | binds tighter than &&, so it reads as no prints and
                // (compositions or albums or gifts): with prints the copies option stays.
                if (
                    (myPrints.Length == 0) &&
                    ((oCompList.Length > 0) | (oAlbumList.Length > 0)) | (oGiftList.Length > 0))
                {
                    if (oAlbumList.Length == 0)
                    {
                        oSelectModuleControl.VisibleLoadAlbum = false; ;
                    }
                    oSelectModuleControl.VisibleCopias = false;
                }
                else if (
                    (myPrints.Length > 0) &&
                    ((oCompList.Length == 0) && (oAlbumList.Length == 0) && (oGiftList.Length == 0)))
                {
                    oSelectModuleControl.VisibleAlbums = false;
                    oSelectModuleControl.VisibleLoadAlbum = false;
                }
                else if ((((myPrints.Length > 0)) && ((oCompList.Length > 0) | (oGiftList.Length > 0))))
                {
                    if (oAlbumList.Length > 0)
                    {
                        oSelectModuleControl.VisibleLoadAlbum = true;
                    }
                    else
                    {
                        oSelectModuleControl.VisibleLoadAlbum = false;
                    }
                }
                else if ((myPrints.Length == 0) && (oCompList.Length == 0) && (oAlbumList.Length == 0) && (oGiftList.Length == 0))
                {
                    oSelectModuleControl.VisibleLoadAlbum = false;
                    oSelectModuleControl.VisibleCopias = false;
                    oSelectModuleControl.VisibleAlbums = false;
                }
            }
            // Shown in every case, even when it was disabled above.
            oSelectModuleControl.Show();
        }

        /// <summary>
        /// Online with the web service on, asks for an available order for the dealer. It then
        /// moves the order folder from IOFPath to Orders\&lt;new number&gt; and writes the new
        /// number and OrderID into the order, its jobs and its frames. Offline it changes nothing
        /// and returns true.
        /// </summary>
        private bool renewOrderNumber()
        {
            bool res = true;
            if (bInternet && oConfig.UseWebService)
            {
                try
                {
                    OrderWebServices.OrderWebServices ows = new OrderWebServices.OrderWebServices(oConfig.OrderServicesUrl);
                    Order o = ows.getAvaliableOrder((uint)oConfig.DealerId);
                    string oldOrderPath = myOrder.IOFPath;
                    string newOrderPath = Path.Combine(sDataFolder, "Orders\\" + o.DealerOrderNumber);
                    // Directory.Move throws if the target folder already exists, which falls into
                    // the catch and returns false.
                    Directory.Move(oldOrderPath, newOrderPath);

                    myOrder.DealerOrderNumber = o.DealerOrderNumber;
                    myOrder.OrderID = o.OrderID;

                    // Jobs and frames carry their own OrderID, so each is updated to keep them in
                    // step with the order.
                    for (int i = 0; i < myOrder.JobList.Length; i++)
                    {
                        myOrder.JobList[i].OrderID = myOrder.OrderID;
                    }

                    for (int i = 0; i < myOrder.FrameList.Length; i++)
                    {
                        myOrder.FrameList[i].OrderID = myOrder.OrderID;
                    }

                    // The folder is moved first, so a failure of the request or the move leaves
                    // myOrder with its number, ID and folder, and the method returns false.
                    myOrder.IOFPath = newOrderPath;
                }
                catch
                {
                    // Debugger.Break is called when the request or the move throws, only under a
                    // debugger.
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// Comprueba si existe un método de pago en efectivo para cuando no hay conexión a internet
        /// </summary>
        /// <returns></returns>
        private bool existePagoSinInternet()
        {
            // The first LocalPayOrCash method in PaymentMethodList wins; an empty list or no such
            // method returns false.
            bool resultado = false;
            for (int i = 0; i < myDealer.PaymentMethodList.Length; i++)
            {
                PaymentMethod method = myDealer.PaymentMethodList[i];

                if (method.PaymentType == PaymentMethod.enumPaymentMethod.LocalPayOrCash)
                {
                    resultado = true;
                    // With a current order, the cash method is assigned to it and the payment
                    // combo is locked so the user cannot switch to a method that needs a
                    // connection.
                    if (myOrder != null)
                    {
                        myOrder.PaymentMethod = myDealer.PaymentMethodList[i];
                        oCartControl.SetComboPaymentMethodEnabled(false);
                    }

                    return resultado;
                }
            }

            return resultado;
        }

        //metodo para enviar en correo con la excepción que se ha capturado
        private void SendmailActiveUp(string strException)
        {
            // Builds a report holding the application name and version, dealer id, management
            // service URL, exception text, system time, machine name and OS, and sends it through
            // SmtpClient.QuickSend. Any failure while building or sending is only written to the
            // console.
            try
            {
                smtpClient = new SmtpClient();
                string emailTo = "alerts@mail.example";
                string emailFrom = "ImageDesk " + oConfig.Application + " " + Application.ProductVersion + " ";
                string Subject = "ImageDesk " + oConfig.Application + " " + Application.ProductVersion +
                                 " ALERT-->";
                string msgSubjet = "Se ha producido un error de conexión desde ImageDesk " + oConfig.Application +
                                   Application.ProductVersion +
                                   " al llamar al WebService ManagementWebServices.\r\n" + "Tienda: " +
                                   "Datos no cargados" + "\r\n" + "Código: " +
                                   oConfig.DealerId + "\r\n" + "WEBSERVICES: " + oConfig.ManagementServicesUrl +
                                   "\r\n" + "ERROR: " + strException + "\r\n" +
                                   "**************DATOS DEL SISTEMA:***************** " + "\r\n" +
                                   "Fecha del sistema: " + DateTime.Now + "\r\n" + "Nombre del equipo: " +
                                   Environment.MachineName + "\r\n" + "Sistema operativo: " +
                                   Environment.OSVersion + "\r\n";
                if (emailTo.Trim() != "")
                {
                    string SMTPName = "smtp.mail.example";
                    SmtpClient.QuickSend(emailFrom, emailTo, Subject, msgSubjet, SMTPName);
                }
            }
            catch (Exception e)
            {
                // The catch keeps a failed mail from reaching the caller.
                Console.WriteLine(e.ToString() + e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Builds a PrintModule with the translator and prints myOrder using the iDeskPrint.imv
        /// file in sDataFolder.
        /// </summary>
        private void printOrder()
        {
            // Printing errors are shown to the user.
            String xmlPath = Path.Combine(sDataFolder, "iDeskPrint.imv");

            PrintModule.PrintModule print = new PrintModule.PrintModule(MyTranslator);
            try
            {
                print.print(xmlPath, myOrder);
            }
            catch (Exception e)
            {
                string erros = e.Message;
                // The raw exception message is shown, not a translated text.
                oMessageBoxControl.ShowMessage(myForm, erros, MessageType.Error, MyTranslator.Literal("accept"));
            }
        }
    }

    /// <summary>
    /// Callback with no parameters that returns a bool.
    /// </summary>
    public delegate bool KeyClosing();
}
