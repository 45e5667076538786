using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using fenvavik.iDesk.Constants;

namespace fenvavik.iDesk
{
    /// <summary>
    /// Views, order registration on the order service and the end of the program.
    /// </summary>
    public partial class WorkFlow3
    {
        /// <summary>
        /// Hides every view docked in the main window; the caller then shows the one it wants.
        /// </summary>
        private void hideViews()
        {
            foreach (Control view in myForm.Controls)
            {
                view.Hide();
            }
        }

        /// <summary>
        /// Writes the IOF (iof.xml) of the current order into its folder under Orders, before the
        /// folder is copied to where the order is sent.
        /// </summary>
        private void saveIOF()
        {
            fenvavik.OrderManager.OrderManager.saveIOF(Path.Combine(sDataFolder, "Orders\\" + myOrder.DealerOrderNumber) + @"\iof.xml", myOrder, "", false);
        }

        /// <summary>
        /// Registers the current order with the given status (6 waiting for payment, 11 being
        /// sent) on the order service. Offline, or with the web service disabled, it does nothing
        /// and returns true. A failure is shown and returns false, so the caller stops.
        /// </summary>
        private bool updateOrder(byte status)
        {
            if (bInternet && oConfig.UseWebService)
            {
                try
                {
                    new OrderWebServices.OrderWebServices(oConfig.OrderServicesUrl).updateOrder(myOrder, status);
                }
                catch
                {
                    showOrderServiceError();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the status of an order already registered on the order service (1 to process,
        /// 2 error, 8 closed). Offline, or with the web service disabled, it does nothing and
        /// returns true. A failure is shown and returns false.
        /// </summary>
        private bool changeOrderStatus(string dealerOrderNumber, int status)
        {
            if (bInternet && oConfig.UseWebService)
            {
                try
                {
                    new OrderWebServices.OrderWebServices(oConfig.OrderServicesUrl).changeOrderStatus(dealerOrderNumber, status);
                }
                catch
                {
                    showOrderServiceError();
                    return false;
                }
            }
            return true;
        }

        private void showOrderServiceError()
        {
            oMessageBoxProgressBar.CloseProgress();
            oMessageBoxProgressBar.CloseProgress2();
            oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGErrorOrderServiceConnection"), MessageType.Error, MyTranslator.Literal("accept"));
        }

        /// <summary>
        /// An order has left the kiosk (uploaded by the sender, or burned on a CD): the order
        /// service is told to process it, or that it failed.
        /// </summary>
        private void ftpSend_OnOrderSended(bool bSended, string dealerOrderNumber)
        {
            changeOrderStatus(dealerOrderNumber, bSended ? iDeskConstants.IDESK_ORDER_STATUS_TO_PROCESS : iDeskConstants.IDESK_ORDER_STATUS_ERROR);
        }

        /// <summary>
        /// The sender starts uploading an order: the order service marks it as being sent.
        /// </summary>
        private void ftpSend_OnOrderSending(string dealerOrderNumber)
        {
            changeOrderStatus(dealerOrderNumber, iDeskConstants.IDESK_ORDER_STATUS_SENDING);
        }

        /// <summary>
        /// The same for the second FTP method (the sender with the order service).
        /// </summary>
        private void ftpSend_OnOrderSendedFTP2(bool bSended, string dealerOrderNumber)
        {
            ftpSend_OnOrderSended(bSended, dealerOrderNumber);
        }

        /// <summary>
        /// Ends the program once the close of the main window has been confirmed: the database is
        /// closed and the message loop ends (the window's close is not asked again).
        /// </summary>
        private void closeApplication()
        {
            myForm.Closing -= new CancelEventHandler(myForm_Closing);
            if (bd.isConnect())
            {
                bd.Disconnect();
            }
            Application.Exit();
        }
    }
}
