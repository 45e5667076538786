/*
 * Runs the event handlers that take a photo order from product editing through the cart, the
 * summary and payment to sending, plus the activation-key, photo-purge and main-window events. All
 * handlers share the workflow's current order (myOrder), dealer (myDealer), configuration
 * (oConfig) and view controls, and a new view is usually shown only after hideViews clears the
 * others. The cart handler validates the order, adds the delivery or pick point cost into
 * OrderPriceAmount and opens the summary. Going back from the summary subtracts that cost again,
 * so the two steps must stay paired. From the summary an order goes to the virtual card terminal,
 * to the CD or folder output view, or straight to sendOrder.
 */
namespace fenvavik.iDesk
{
    using fenvavik.CustomerWebServices;
    using fenvavik.EmbeddedNavigator;
    using fenvavik.OrderManager;
    using fenvavik.OrderModel;
    using fenvavik.OrderWebServices;
    using fenvavik.ProductModel;
    using fenvavik.ProductModel.Products;
    using fenvavik.utils;
    using fenvavik.utils.Database;
    using fenvavik.utils.MultiLanguage;
    using fenvavik.utils.SendOrder;
    using iDeskAlbum;
    using iDeskCart;
    using iDeskMoreProducts;
    using iDeskPrint;
    using iDeskPrintProduct;
    using iDeskSelectModule;
    using iDeskSelectProduct;
    using iDeskSummary;
    using GardeRio;
    using QuadaLor;
    using SelectFolder;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using fenvavik.iDesk.Constants;

    public partial class WorkFlow3
    {
        /// <summary>
        /// Checks run one after another, and the first one that fails shows its warning and stops
        /// the handler. Only when every check passes is the total built, the customer saved and the
        /// summary shown.
        /// </summary>
        private void Cart_ButtonRight1Click(object sender, System.EventArgs e)
        {
            if (!oCartControl.checkCustomerData())
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNeedInsertCustomerData"), MessageType.Warning, MyTranslator.Literal("accept"));
                return;
            }
            if (!oCartControl.checkBillingData())
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNeedInsertBillingData"), MessageType.Warning, MyTranslator.Literal("accept"));
                return;
            }
            // Any PickOrSend value other than "NONE", including "SEND", triggers the pick point
            // check.
            if ((this.myOrder.PickOrSend != "NONE") && !oCartControl.checkPickpointSelected())
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNeedChoosePickPoint"), MessageType.Warning, MyTranslator.Literal("accept"));
                return;
            }
            if ((this.oCartControl.Order.PickOrSend != "NONE") && !oCartControl.checkAddressData())
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNeedInsertAddressData"), MessageType.Warning, MyTranslator.Literal("accept"));
                return;
            }
            // From here on, the cart's order replaces the workflow's order, so the payment checks
            // below see what the user chose in the cart.
            this.myOrder = this.oCartControl.Order;
            if (this.myOrder.PickOrSend == "PICK")
            {
                // For PICK orders paid by pick-pay-and-go card or transfer, the credit limit
                // applies only to a positive amount. For example, limit 50 and amount 80 block the
                // order, while amount 0 passes whatever the limit is.
                if ((myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.PickPayAndGo_CreditCard)
                    || (myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.PickPayAndGo_Transfer))
                {
                    if (myOrder.PaymentMethod.PaymentCreditLimit < myOrder.OrderPriceAmount && this.myOrder.OrderPriceAmount > 0)
                    {
                        oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNotEnoughCredit"), MessageType.Warning, MyTranslator.Literal("accept"));
                        return;
                    }
                }
            }
            else
            {
                // There is no positive-amount guard here. With TransferDelivery, a limit of 0 and
                // an amount of 0 pass because 0 < 0 is false, but a limit of -1 blocks even a
                // zero-amount order.
                if (myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.TransferDelivery && myOrder.PaymentMethod.PaymentCreditLimit < myOrder.OrderPriceAmount)
                {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNotEnoughCredit"), MessageType.Warning, MyTranslator.Literal("accept"));
                    return;
                }
            }
            // Money and credit account payments need a valid customer login. oConfig.UseTecnolabWS
            // selects the service: CustomerWebServices, which also checks the dealer's internal
            // ID, or TecnolabCustomerWebServices.
            if ((this.myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.MoneyAccount) || (this.myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.CreditAccount))
            {
                try
                {
                    CustomerWebServices customerWebServices = null;
                    if (!oConfig.UseTecnolabWS)
                    {
                        customerWebServices = new CustomerWebServices(oConfig.CustomerServicesUrl);
                        if (!customerWebServices.isValidCustomer(this.oCartControl.Login, this.oCartControl.Password, this.myDealer.DealerInternalID))
                        {
                            oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGInvalidCustomer"), MessageType.Warning, MyTranslator.Literal("accept"));
                            this.oCartControl.SetErrorText(MyTranslator.Literal("MSGInvalidCustomer"),false);
                            return;
                        }
                    }
                    else
                    {
                        TecnolabCustomerWebServices tecnolabCustomerWebServices = new TecnolabCustomerWebServices();
                        if (!tecnolabCustomerWebServices.isValidCustomer(this.oCartControl.Login, this.oCartControl.Password))
                        {
                            oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGInvalidCustomer"), MessageType.Warning, MyTranslator.Literal("accept"));
                            this.oCartControl.SetErrorText(MyTranslator.Literal("MSGInvalidCustomer"),false);
                            return;
                        }
                    }
                }
                catch (System.Net.WebException)
                {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGErrorManagementServiceFunctionServ"),
                        MessageType.Error, MyTranslator.Literal("LocaleAñadir"));
                    return;
                }
                catch
                {
                    throw new Exception(this.MyTranslator.Literal("MSGErrorCustomerServiceFunction", new object[] { "isValidCustomer", "Cart_ButtonRight1Click" }));
                }
                // A second service round trip fetches the full customer record for the same login,
                // using the same service choice as the validation above.
                try
                {
                    if (!oConfig.UseTecnolabWS)
                    {
                        CustomerWebServices customerWebServices = new CustomerWebServices(oConfig.CustomerServicesUrl);
                        oCartControl.Order.Customer = customerWebServices.getCustomerInfoByLogin(this.oCartControl.Login);
                        myOrder.Customer = oCartControl.Order.Customer;
                        // The cart password is copied onto the fetched customer because
                        // Summary_ButtonRight1 later passes CustomerLogin and CustomerPassword to
                        // modifyCustomerBalance.
                        myOrder.Customer.CustomerPassword = this.oCartControl.Password;
                    }
                    else
                    {
                        TecnolabCustomerWebServices tecnolabCustomerWebServices = new TecnolabCustomerWebServices();
                        oCartControl.Order.Customer = tecnolabCustomerWebServices.getCustomerInfoByLogin(this.oCartControl.Login);
                        myOrder.Customer = oCartControl.Order.Customer;
                        myOrder.Customer.CustomerPassword = this.oCartControl.Password;
                    }
                }
                catch (System.Net.WebException)
                {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGErrorManagementServiceFunctionServ"),
                        MessageType.Error, MyTranslator.Literal("LocaleAñadir"));
                    return;
                }
                catch
                {
                    throw new Exception(this.MyTranslator.Literal("MSGErrorCustomerServiceFunction", new object[] { "getCustomerInfoByLogin", "Cart_ButtonRight1Click" }));
                }
                if (myOrder.Customer != null)
                {
                    this.myOrder.CustomerID = this.myOrder.Customer.CustomerInternalID;
                }
            }
            else
            {
                // Every other payment type turns the customer into an anonymous record: login,
                // password and external ID are emptied, the creation user is "ImageDesk", and
                // balance and credit are zeroed. This dereferences myOrder.Customer, which
                // TermsOfUse_ButtonRightAction fills from CustomerManager.loadCustomer before the
                // cart is shown.
                this.myOrder.Customer.CustomerInternalID = 0;
                this.myOrder.Customer.CustomerID = "";
                this.myOrder.Customer.CreationUser = "ImageDesk";
                this.myOrder.Customer.CustomerLogin = "";
                this.myOrder.Customer.CustomerPassword = "";
                this.myOrder.Customer.CustomerBalance = 0.0;
                this.myOrder.Customer.CustomerCredit = 0.0;
            }
            this.oCartControl.Dealer = this.myDealer;
            this.oCartControl.Order = this.myOrder;
            // The total is the goods amount plus the delivery cost for "SEND" or the pick point
            // cost for "PICK"; "NONE" adds nothing. For example, 20.00 of goods with a 4.50
            // delivery cost gives 24.50, and that figure is compared with balance or credit below.
            double OrderAmount = this.myOrder.OrderPriceAmount;
            if (this.myOrder.PickOrSend == "SEND")
            {
                OrderAmount += this.myOrder.DeliveryMethod.DeliveryCost;
            }
            if (this.myOrder.PickOrSend == "PICK")
            {
                OrderAmount += this.myOrder.PickPoint.PickPointCost;
            }
            // A MoneyAccount total is compared with the customer balance and a CreditAccount total
            // with the customer credit. On failure, the same text goes to a message box and to the
            // cart's error line, and OrderPriceAmount keeps its value without the surcharge.
            if ((this.myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.MoneyAccount) && (OrderAmount > this.myOrder.Customer.CustomerBalance))
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoMoneyInYourAccount"), MessageType.Warning, MyTranslator.Literal("accept"));
                oCartControl.SetErrorText(MyTranslator.Literal("MSGNoMoneyInYourAccount"),false);
            }
            else
            {
                if ((this.myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.CreditAccount) && (OrderAmount > this.myOrder.Customer.CustomerCredit))
                {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoCreditInYourAccount"), MessageType.Warning, MyTranslator.Literal("accept"));
                    oCartControl.SetErrorText(MyTranslator.Literal("MSGNoCreditInYourAccount"),false);
                }
                else
                {
                    // OrderPriceAmount now includes the delivery or pick point cost, and
                    // Summary_ButtonRight2 subtracts it again when the user goes back. If either
                    // side changes alone, going back and forth would add the cost twice: 20.00
                    // becomes 24.50 here and returns to 20.00 on going back.
                    this.myOrder.OrderPriceAmount = OrderAmount;
                    this.myOrder.Customer.DealerID = this.myDealer.DealerInternalID;
                    // The customer is stored in the local database (bd), tagged with the dealer's
                    // internal ID, before the summary is prepared.
                    CustomerManager.saveCustomer(this.myOrder.Customer, this.bd);

                    if ((myOrder.PaymentMethod.PaymentType != PaymentMethod.enumPaymentMethod.MoneyAccount )
                        && (myOrder.PaymentMethod.PaymentType != PaymentMethod.enumPaymentMethod.CreditAccount ))
                    {
                        this.myOrder.Customer.CustomerInternalID = 0;
                    }

                    this.oSummaryControl.Order = this.myOrder;
                    // The project panel shows only when the order has an envelope name; both null
                    // and empty hide it.
                    if (this.myOrder.EnvelopeName == null || this.myOrder.EnvelopeName == string.Empty)
                    {
                        this.oSummaryControl.ProjectPanelVisible = false;
                    }
                    else
                    {
                        this.oSummaryControl.ProjectPanelVisible = true;
                    }

                    hideViews();
                    // Without the web service, the summary's print button stays hidden.
                    if (!this.oConfig.UseWebService)
                    {
                        this.oSummaryControl.PrintButtonVisible = false;
                    }
                    this.oSummaryControl.Show();
                }
            }
        }

        /// <summary>
        /// With the web service, the cart's second button returns to the terms-of-use view.
        /// Otherwise it runs the decline-terms handler, which asks before discarding the order.
        /// </summary>
        private void Cart_ButtonRight2Click(object sender, EventArgs e)
        {
            if (oConfig.UseWebService)
            {
                oCartControl.Hide();
                oTermsOfUseControl.Show();
                return;
            }
            TermsOfUse_ButtonRight2(sender, e);
        }

        /// <summary>
        /// Returns true and loads the customer into the cart's order only when the configured
        /// service accepts the login. A network failure shows an error and returns false without
        /// setting mesg. Other failures are rethrown as translated exceptions naming the service
        /// call and this method.
        /// </summary>
        private bool Cart_CheckLoginPassword(string login, string password, ref string mesg)
        {
            CustomerWebServices customerWebServices = new CustomerWebServices(oConfig.CustomerServicesUrl);
            TecnolabCustomerWebServices tecnolabCustomerWebServices = new TecnolabCustomerWebServices();
            bool valid;
            try
            {
                if (oConfig.UseTecnolabWS)
                {
                    valid = tecnolabCustomerWebServices.isValidCustomer(login, password);
                }
                else
                {
                    // The non-Tecnolab service also validates against the dealer's internal ID, so
                    // a login valid for another dealer is rejected here.
                    if (customerWebServices.isValidCustomer(login, password, this.myDealer.DealerInternalID))
                    {
                        valid = true;
                    }
                    else
                    {
                        valid = false;
                    }
                }
            }
            catch (System.Net.WebException)
            {
                oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGErrorManagementServiceFunctionServ"),
                    MessageType.Error, MyTranslator.Literal("LocaleAñadir"));
                return false;
            }
            catch (Exception)
            {
                throw new Exception(this.MyTranslator.Literal("MSGErrorCustomerServiceFunction", new object[] { "isValidCustomer", "Cart_CheckLoginPassword" }));
            }
            if (valid)
            {
                try
                {
                    Customer customer;
                    if (!oConfig.UseTecnolabWS)
                    {
                        customer = customerWebServices.getCustomerInfoByLogin(login);
                    }
                    else
                    {
                        customer = tecnolabCustomerWebServices.getCustomerInfoByLogin(login);
                    }
                    this.oCartControl.Order.Customer = customer;
                }
                catch
                {
                    throw new Exception(this.MyTranslator.Literal("MSGErrorCustomerServiceFunction", new object[] { "getCustomerInfoByLogin", "Cart_CheckLoginPassword" }));
                }
                // mesg is filled only on the paths that return normally, with either the
                // valid-customer or the invalid-customer text.
                mesg = this.MyTranslator.Literal("MSGValidCustomer");
                return true;
            }
            else
            {
                mesg = this.MyTranslator.Literal("MSGInvalidCustomer");
                return false;
            }
        }

        /// <summary>
        /// Progress callback for the FTP test: 0 shows the connecting text and any other value
        /// shows the testing text. DoEvents lets the progress window repaint while the test holds
        /// the UI thread.
        /// </summary>
        private void ftpSend_TestFTPProgress(int percent)
        {
            if (percent == 0) oMessageBoxProgressBar.Text = MyTranslator.Literal("MSGTestingFTP_Connecting");
            else oMessageBoxProgressBar.Text = MyTranslator.Literal("MSGTestingFTP");
            oMessageBoxProgressBar.Progress = percent;
            Application.DoEvents();
        }

        /// <summary>
        /// Closes both progress windows and then throws. When this runs inside the try block of
        /// CheckFTPConection, that catch turns the exception into a false result.
        /// </summary>
        private void ftpSend_TestFTPError(string message)
        {
            oMessageBoxProgressBar.Progress = 100;
            oMessageBoxProgressBar.CloseProgress();
            oMessageBoxProgressBar.CloseProgress2();
            Application.DoEvents();
            throw new System.Exception("FTP Error");
        }

        /// <summary>
        /// Shows a progress window, runs ftpSend.ComprobarConexionFTP and returns its result. Any
        /// exception yields false, and the finally block closes the progress windows on both
        /// success and failure.
        /// </summary>
        private bool CheckFTPConection()
        {
            bool state = false;
            try
            {
                oMessageBoxProgressBar.ShowProgress(myForm, MyTranslator.Literal("MSGTestingFTP"), true);
                oMessageBoxProgressBar.Progress = 0;
                oMessageBoxProgressBar.ShowWindow();
                oMessageBoxProgressBar.Progress = 0;
                Application.DoEvents();
                state = ftpSend.ComprobarConexionFTP();
            }
            catch
            {
                state = false;
            }
            finally
            {
                oMessageBoxProgressBar.Progress = 100;
                oMessageBoxProgressBar.CloseProgress();
                oMessageBoxProgressBar.CloseProgress2();
                Application.DoEvents();
            }
            return state;
        }


        /// <summary>
        /// With the web service, the user must first accept a warning; choosing Cancel leaves the
        /// summary unchanged.
        /// </summary>
        private void Summary_ButtonRight1(object sender, EventArgs e)
        {
            if (this.oConfig.UseWebService && DialogResult.Cancel == this.oMessageBoxControl.ShowMessage(this.myForm, MyTranslator.Literal("MSGNoClosePC"), MessageType.Warning, MyTranslator.Literal("accept"), MyTranslator.Literal("cancel")))
            {
                return;
            }
            // BankAccount orders test the FTP connection only when ftpSend exists. A positive
            // amount goes to the virtual card terminal, while a zero amount falls through and is
            // sent like other orders.
            if (myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.BankAccount)
            {
                if (this.ftpSend != null && CheckFTPConection() == false)
                {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGCantConnectToFTP"), MessageType.Error, MyTranslator.Literal("accept"));
                    return;
                }
                if (myOrder.OrderPriceAmount > 0)
                {
                    // The order is recorded as not paid before the terminal opens; if updateOrder
                    // fails, the terminal is never shown.
                    if (!updateOrder(iDeskConstants.IDESK_ORDER_STATUS_NOT_PAID))
                    {
                        return;
                    }
                    oVirtualTPVControl.Url = oConfig.VirtualTpvUrl;
                    oVirtualTPVControl.GetParameters = "";

                    iRetryOrder++;
                    // The amount is sent in cents: 24.50 becomes 2450, and Convert.ToInt32 rounds
                    // to the nearest integer, so 2449.9999 also gives 2450. The merchant order is
                    // countTPV followed by DealerOrderNumber minus its first character; countTPV 3
                    // with "A12345" gives "312345".
                    oVirtualTPVControl.PostParameters = "idLab=" + oConfig.DealerId.ToString() + "&Ds_Merchant_Amount="
                                                            + Convert.ToInt32(myOrder.OrderPriceAmount * 100).ToString()
                                                            + "&Ds_Merchant_Order=" + countTPV.ToString() + this.myOrder.DealerOrderNumber.Substring(1, this.myOrder.DealerOrderNumber.Length - 1) + "&Ds_Merchant_UrlOK=" + oConfig.VirtualTpvUrlOk + "&Ds_Merchant_UrlKO=" + oConfig.VirtualTpvUrlKo;
                    // Incrementing after building the parameters means the next payment attempt
                    // for the same order sends a different merchant order value.
                    countTPV++;
                    hideViews();
                    Application.DoEvents();
                    oVirtualTPVControl.show();
                    Application.DoEvents();
                    oVirtualTPVControl.load();
                    Application.DoEvents();
                    return;
                }
            }
            // Pick-pay-and-go card orders force the CD or folder output. Every other type restores
            // the send method from oConfigAux, so an earlier forced value does not carry over to
            // the next order.
            if (myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.PickPayAndGo_CreditCard)
            {
                oConfig.SendMethod = enumSendMethods.FolderBurnCD;
            }
            else
            {
                oConfig.SendMethod = oConfigAux.SendMethod;
            }
            // MoneyAccount orders are charged against the balance through CustomerWebServices
            // using the stored login and password. A false result shows an error and stops before
            // anything is sent.
            if (myOrder.PaymentMethod.PaymentType == PaymentMethod.enumPaymentMethod.MoneyAccount)
            {
                try
                {
                    CustomerWebServices customerWebServices = new CustomerWebServices(oConfig.CustomerServicesUrl);
                    if (customerWebServices.modifyCustomerBalance(this.myOrder.Customer.CustomerLogin, this.myOrder.Customer.CustomerPassword, myOrder.OrderPriceAmount) == false)
                    {
                        oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoCompletePayment"), MessageType.Error, MyTranslator.Literal("accept"));
                        return;
                    }
                }
                catch
                {
                    throw new Exception(this.MyTranslator.Literal("MSGErrorCustomerServiceFunction", new object[] { "isValidCustomer", "Cart_ButtonRight1Click" }));
                }
            }
            // The CD or folder path hands over to the output view, whose save-CD and save-folder
            // buttons both call sendOrder. Every other send method sends at once.
            if (oConfig.SendMethod == enumSendMethods.FolderBurnCD)
            {
                oSummaryControl.Hide();
                oOutputController.Show();
                return;
            }
            sendOrder();
        }

        /// <summary>
        /// Removes the delivery or pick point cost that Cart_ButtonRight1Click added, so
        /// OrderPriceAmount holds only the goods amount again before the cart reopens.
        /// </summary>
        private void Summary_ButtonRight2(object sender, EventArgs e)
        {
            if (this.myOrder.PickOrSend == "SEND")
            {
                this.myOrder.OrderPriceAmount -= this.myOrder.DeliveryMethod.DeliveryCost;
            }
            if (this.myOrder.PickOrSend == "PICK")
            {
                this.myOrder.OrderPriceAmount -= this.myOrder.PickPoint.PickPointCost;
            }
            hideViews();
            oCartControl.Show();
        }
        
        private void Summary_ButtonRight3(object sender, EventArgs e)
        {
            printOrder();
        }

        private void TermsOfUse_ButtonRight1(object sender, EventArgs e)
        {
            TermsOfUse_ButtonRightAction();
        }

        /// <summary>
        /// Prepares a fresh cart. It reloads the customer from the local database and defaults to
        /// "PICK" at the dealer's first pick point, or to "NONE" when the dealer has none. It also
        /// defaults to the first delivery method and the first payment method, and
        /// PaymentMethodList must be non-null.
        /// </summary>
        private void TermsOfUse_ButtonRightAction()
        {
            myOrder.Customer = CustomerManager.loadCustomer(bd);
            myOrder.PickOrSend = "PICK";
            if (myDealer.PickPointList != null && myDealer.PickPointList.Length > 0)
            {
                myOrder.PickPoint = myDealer.PickPointList[0];
            }
            else
            {
                myOrder.PickOrSend = "NONE";
            }

            
            if (myDealer.DeliveryMethodList != null && myDealer.DeliveryMethodList.Length > 0)
            {
                myOrder.DeliveryMethod = myDealer.DeliveryMethodList[0];
            }

            if (myDealer.PaymentMethodList.Length > 0)
            {
                myOrder.PaymentMethod = myDealer.PaymentMethodList[0];
                
                // Online mode tries renewOrderNumber at most twice, pausing one second after each
                // failed try. Two failures cost about two seconds and show an error, but the cart
                // is still shown afterwards.
                if (oConfig.UseWebService && bInternet)
                {
                  myOrder.PaymentMethod = myDealer.PaymentMethodList[0];
                  int count = 2;
                  int attempts = 0;
                  bool isReady = false;
                  do{
                    isReady = renewOrderNumber();
                    if(!isReady)
                    {
                      Thread.Sleep(1000);
                    }
                    attempts++;
                  }while(!isReady && attempts < count)  ;        
                  
                  if(!isReady)
                  {
                    oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoRenewOrderNumber"), MessageType.Error, MyTranslator.Literal("accept"));
                  }
                }
                else
                {
                    // Offline mode overwrites the description and instructions of the dealer's
                    // first payment method with generic translated texts, so the change stays in
                    // myDealer for later orders.
                    if (!oConfig.UseWebService)
                    {
                        myDealer.PaymentMethodList[0].PaymentMethodDescription = MyTranslator.Literal("CartGenFormaPago1");
                        myDealer.PaymentMethodList[0].PaymentInstructions = MyTranslator.Literal("CartGenFormaPago1Desc");
                        myOrder.PaymentMethod = myDealer.PaymentMethodList[0];
                    }
                    else
                    {
                        // With the web service configured but no internet, the cart is shown with
                        // a warning only if existePagoSinInternet reports a payment that works
                        // offline. Otherwise the user returns to module selection and the cart is
                        // not shown.
                        if (existePagoSinInternet())
                        {
                            oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoInternetModeInfoPagoConCD"), MessageType.Warning, MyTranslator.Literal("accept"));
                        }
                        else
                        {
                            oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNoInternetDeadLock"), MessageType.Warning, MyTranslator.Literal("accept"));
                            hideViews();
                            oSelectModuleControl.Show();
                            return;
                        }
                    }
                }
            }
            oCartControl.Dealer = myDealer;
            oCartControl.Order = myOrder;
            hideViews();
            // Offline mode hides the delivery and payment details and passes the generic payment
            // texts to the cart.
            if (!oConfig.UseWebService)
            {
                oCartControl.HideDeliveryAndPaymentInfo();
                oCartControl.TraducirFormaPago(MyTranslator.Literal("CartGenFormaPago1"), MyTranslator.Literal("CartGenFormaPago1Desc"));
            }

            oCartControl.Show();                       
        }

        /// <summary>
        /// Only an OK answer declines the terms. It sets myOrder to null and returns to module
        /// selection, so nothing that reads myOrder may run until it is assigned again.
        /// </summary>
        private void TermsOfUse_ButtonRight2(object sender, EventArgs e)
        {
            if (DialogResult.OK == oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGNeedAcceptConditions"), MessageType.Warning, MyTranslator.Literal("LocaleYes"), MyTranslator.Literal("LocaleNon")))
            {
                myOrder = null;
                hideViews();
                oSelectModuleControl.Show();
                oTermsOfUseControl.Hide();
            }
        }

        /// <summary>
        /// Finished and cancelled or error states leave the album editor. SaveStarteded writes the
        /// order and the album under WorkFolder, in a subfolder named by DealerOrderNumber, and
        /// enables the load-album button.
        /// </summary>
        private void Album_StateChanged(object sender, iDeskAlbumStateEventArgs e)
        {
            if (e.State == iDeskAlbumState.Finished)
            {
                finishAlbum();
                pathToLoadAlbum = String.Empty;
            }
            else if (e.State == iDeskAlbumState.Cancelled || e.State == iDeskAlbumState.Error)
            {
                AlbumCancelledOrAborted();
            }
            else if (e.State == iDeskAlbumState.SaveStarteded)
            {
                // purgeJobs runs on tempOrder, built from myOrder, rather than on myOrder, so the
                // live order is not the one passed to it.
                Order tempOrder = new Order(myOrder);
                OrderManager.purgeJobs(tempOrder);
                // With sDataFolder "C:\Data" and order number "A123", the file is
                // "C:\Data\WorkFolder\A123\order.xml".
                ConfigManager.Save(Path.Combine(this.sDataFolder, "WorkFolder\\" + this.myOrder.DealerOrderNumber) + "\\order.xml", "LEXAMI", tempOrder);
                ConfigManager.Save(Path.Combine(this.sDataFolder, "WorkFolder\\" + this.myOrder.DealerOrderNumber) + "\\album.xml", this.myAlbum);
                oSelectModuleControl.VisibleLoadAlbum = true;
            }
        }

        /// <summary>
        /// Routes like Album_StateChanged, except that pathToLoadAlbum is left untouched on finish.
        /// </summary>
        private void oGiftControl_StateChanged(object sender, iDeskGiftStateEventArgs e)
        {
            if (e.State == iDeskGiftState.Finished)
            {
                finishAlbum();
            }
            else if (e.State == iDeskGiftState.Cancelled || e.State == iDeskGiftState.Error)
            {
                AlbumCancelledOrAborted();
            }
        }

        private void oCompControl_StateChanged(object sender, iDeskComposerStateEventArgs e)
        {
            if (e.State == iDeskComposerState.Finished)
            {
                finishAlbum();
            }
            else if (e.State == iDeskComposerState.Cancelled || e.State == iDeskComposerState.Error)
            {
                AlbumCancelledOrAborted();
            }
        }

        /// <summary>
        /// Shows the more-products view for the current order, hides its add-more button in offline
        /// mode, and brings the main form forward.
        /// </summary>
        private void finishAlbum()
        {
            this.hideViews();
            this.oMoreProductsController.Order = this.myOrder;
            if (!oConfig.UseWebService)
            {
                this.oMoreProductsController.VisibleAddMore = false;
            }
            this.oMoreProductsController.Show();
            this.myForm.BringToFront();
            this.myForm.Show();
        }

        /// <summary>
        /// A non-empty pathToLoadAlbum means an album was being loaded, so it is cleared and the
        /// user returns to module selection. Otherwise, an order with no jobs returns to product
        /// selection and one with jobs goes to the more-products view.
        /// </summary>
        private void AlbumCancelledOrAborted()
        {
            this.hideViews();
            if (pathToLoadAlbum != string.Empty)
            {
                this.pathToLoadAlbum = string.Empty;
                this.oSelectModuleControl.Show();
            }
            else
            {
                if (myOrder.JobList.Length == 0)
                {
                    this.oSelectProductControl.Show();
                }
                else
                {
                    this.pathToLoadAlbum = String.Empty;
                    this.oMoreProductsController.Order = this.myOrder;
                    this.oMoreProductsController.Show();
                }
            }
            this.myForm.BringToFront();
            this.myForm.Show();
        }


        /// <summary>
        /// Deletes files in the ORIGINAL, SCREEN and STAMP folders of the album work path whose
        /// full path does not appear in the matching field of any catalog entry. It proceeds only
        /// when catalog.xml exists in the work folder, and the list itself is loaded from the
        /// catalog argument.
        /// </summary>
        private void PurgaFotosCanceladas(string catalog)
        {

            string work = "";
            string original = "";
            string screen = "";
            string stamp = "";

            try
            {
                work = oAlbumControl.WorkPath + "\\";

                original = System.IO.Path.Combine(work, "ORIGINAL");
                screen = System.IO.Path.Combine(work, "SCREEN");
                stamp = System.IO.Path.Combine(work, "STAMP");

                if (File.Exists(Path.Combine(work, "catalog.xml")) == true)
                {
                    Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList acat =
                        (Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList)ConfigManager.Load(catalog,
                        typeof(Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList));
                    // A null or empty catalog deletes nothing.
                    if (acat == null) return;
                    if (acat.Items.Length == 0) return;

                    DirectoryInfo oFilesOriginal = new DirectoryInfo(original);
                    FileInfo[] Files = oFilesOriginal.GetFiles();
                    int i;
                    for (i = 0; i < Files.Length; i++)
                    {
                        // Matching is an exact, case-sensitive comparison with FileInfo.FullName,
                        // so the catalog must hold full paths in the same form.
                        if (ExisteFotoEnCatalog(acat, "ORIGINAL", Files[i].FullName) == false)
                            File.Delete(Files[i].FullName);
                    }
                    //screen
                    DirectoryInfo oFilesScreen = new DirectoryInfo(screen);
                    Files = oFilesScreen.GetFiles();
                    int j;
                    for (j = 0; j < Files.Length; j++)
                    {
                        if (ExisteFotoEnCatalog(acat, "SCREEN", Files[j].FullName) == false)
                            File.Delete(Files[j].FullName);
                    }
                    //stamp
                    DirectoryInfo oFilesStamp = new DirectoryInfo(stamp);
                    Files = oFilesStamp.GetFiles();
                    int k;
                    for (k = 0; k < Files.Length; k++)
                    {
                        if (ExisteFotoEnCatalog(acat, "STAMP", Files[k].FullName) == false)
                        {
                            Application.DoEvents();
                            File.Delete(Files[k].FullName);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Linear scan over the catalog. For each entry it takes the Original, Screen or Stamp
        /// field according to the folder name and returns true on the first exact match. Only those
        /// three folder names select a field.
        /// </summary>
        private bool ExisteFotoEnCatalog(Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPictureList list, string strModeFolder,
            string strName)
        {
            string strCat = "";
            foreach (Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture ip in list.Items)
            {
                switch (strModeFolder)
                {
                    case "ORIGINAL":
                        strCat = ip.Original; break;
                    case "SCREEN":
                        strCat = ip.Screen; break;
                    case "STAMP":
                        strCat = ip.Stamp; break;
                }
                if (strCat == strName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any answer other than Cancel closes the application; Cancel sets e.Cancel so the form
        /// stays open.
        /// </summary>
        private void myForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (oMessageBoxControl.ShowMessage(this.myForm, MyTranslator.Literal("MSGCloseForm"), MessageType.Warning, MyTranslator.Literal("accept"), MyTranslator.Literal("cancel")) != DialogResult.Cancel)
            {
                closeApplication();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Called on device changes so the folder selector can pick up newly attached drives. It is
        /// skipped when that control does not exist yet.
        /// </summary>
        private void myForm_DeviceChanged()
        {
            if (oSelectFolderControl != null)
            {
                oSelectFolderControl.CheckForNewUnits();
            }
        }

        /// <summary>
        /// Forces a full garbage collection on every resize of the main form.
        /// </summary>
        private void myForm_SizeChanged(object sender, System.EventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// Validates the activation key for the configured dealer, receiving its pick points
        /// through the out parameter, and looks up the retail entry by RetailKey. Any service
        /// exception is shown in a message box and flow continues. If validation succeeded but the
        /// retail lookup threw, the pick points are still saved and myRetail keeps its previous
        /// value.
        /// </summary>
        private bool oActivationKeyControl_btnAceptarClick()
        {
            PickPoint[] pickPointList = null;
            try
            {
                OrderWebServices orderWebServices = new OrderWebServices(oConfig.OrderServicesUrl);
                orderWebServices.validateIdentificationKey(oActivationKeyControl.Key, oConfig.DealerId, out pickPointList);
                myRetail = orderWebServices.getRetailByDealerID(oActivationKeyControl.RetailKey,(int)oConfig.DealerId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: " + ex.Message);
            }

            // No pick points means rejection; the message differs for a blank key and a wrong key.
            if (pickPointList == null || pickPointList.Length == 0)
            {
                if (oActivationKeyControl.Key != "")
                {
                    oActivationKeyControl.strMessage = MyTranslator.Literal("MSGNoActivationKey");
                }
                else
                {
                    oActivationKeyControl.strMessage = MyTranslator.Literal("MSGNoActivationKeyBlank");
                }
                return false;
            }
            try
            {
                DealerManager.savePickPoint(pickPointList, bd);
                // With UseRetailKey set, a successful key also needs a retail entry, so a null
                // myRetail returns false after the pick points are already saved.
                if (oConfig.UseRetailKey)
                {
                    if (myRetail != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[]
					{
						"PickPoints"
					}));
            }
        }

        /// <summary>
        /// An empty key returns false. A key the service answers with no pick points returns false.
        /// If the service call throws, the method still calls savePickPoint with the list still
        /// null and returns true unless that call throws.
        /// </summary>
        private bool validateActivationKey(string strKey)
        {
            if (strKey != "")
            {
                PickPoint[] pickPointList = null;
                bool answered = false;
                try
                {
                    OrderWebServices orderWebServices = new OrderWebServices(oConfig.OrderServicesUrl);
                    orderWebServices.validateIdentificationKey(strKey, oConfig.DealerId, out pickPointList);
                    answered = true;
                }
                catch { }
                if (answered && (pickPointList == null || pickPointList.Length == 0))
                {
                    return false;
                }
                try
                {
                    DealerManager.savePickPoint(pickPointList, bd);
                }
                catch
                {
                    throw new Exception(MyTranslator.Literal("MSGNoLoadData", new object[] { "PickPoints" }));
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the user chooses Cancel, and false when the user accepts closing.
        /// The message box has no owner window.
        /// </summary>
        private bool oActivationKeyControl_onClosing()
        {
            if (oMessageBoxControl.ShowMessage(null, MyTranslator.Literal("MSGCloseForm"), MessageType.Warning, MyTranslator.Literal("accept"), MyTranslator.Literal("cancel")) != DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both output buttons send the order the same way; sendOrder is reached here only after
        /// the CD or folder choice in Summary_ButtonRight1.
        /// </summary>
        private void oOutputController_SaveCDClick(object sender, EventArgs e)
        {
            sendOrder();
        }

        private void oOutputController_SaveFolderClick(object sender, EventArgs e)
        {
            sendOrder();
        }

        /// <summary>
        /// Returns to the summary without changing the order, so OrderPriceAmount still includes
        /// the delivery or pick point cost.
        /// </summary>
        private void oOutputController_GoBackClick(object sender, EventArgs e)
        {
            oOutputController.Hide();
            oSummaryControl.Show();
        }

        /// <summary>
        /// Starts another product. It marks the add-more mode, hides the load-album button, offers
        /// a way back once the order holds at least one job, clears the folder selection and opens
        /// product selection.
        /// </summary>
        private void oMoreProductsController_AddMoreClick(object sender, EventArgs e)
        {
            hideViews();
            bAddingMoreProducts = true;            
            this.oSelectModuleControl.VisibleLoadAlbum = false;
            if (this.myOrder.JobList.Length >= 1)
            {
                this.oSelectModuleControl.VisibleGoBack = true;
            }
            oSelectFolderControl.ClearAll();
            showSelectProduct();
        }

        /// <summary>
        /// Leaves the add-more mode. Load-album becomes visible only when albums exist, and is
        /// otherwise left as it was. Offline mode goes straight to cart preparation. Online mode
        /// shows the terms text with "\n" turned into Environment.NewLine, or a plain heading when
        /// no terms are configured.
        /// </summary>
        private void oMoreProductsController_FinishClick(object sender, EventArgs e)
        {
            try
            {
                
                bAddingMoreProducts = false;
                if (oAlbumList.Length > 0)
                    oSelectModuleControl.VisibleLoadAlbum = true;
                oSelectModuleControl.VisibleGoBack = false;
                if (!oConfig.UseWebService)
                {
                    TermsOfUse_ButtonRightAction();
                }
                else
                {
                    hideViews();
                    if (oConfig.TermsOfUse != null)
                    {
                        oTermsOfUseControl.TermsOfUse = oConfig.TermsOfUse.Replace("\n", System.Environment.NewLine);
                    }
                    else
                    {
                      oTermsOfUseControl.TermsOfUse = "Terms of Use:";
                    }

                    oTermsOfUseControl.Show();
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }           
        }
    }

}
