-- The program's database (iDesk.db, the file config.xml names): schema and first data.
-- The build runs this file through sqlite3. Column names are the model classes' field names.

-- Order side (ODBDManager)
CREATE TABLE ODLABORATORIES (IdLaboratory INTEGER PRIMARY KEY, LaboratoryName TEXT, LaboratoryCryptWord TEXT,
  LaboratoryFtpAddress TEXT, LaboratoryFtpUser TEXT, LaboratoryFtpPassword TEXT, LaboratoryPort INTEGER);
CREATE TABLE ODDEALERS (DealerInternalID INTEGER PRIMARY KEY, IdLaboratory INTEGER, DealerName TEXT, DealerPromoURL TEXT);
CREATE TABLE ODRETAILS (RetailInternalID INTEGER PRIMARY KEY, RetailKey TEXT, DealerID INTEGER, RetailName TEXT);
CREATE TABLE ODDELIVERYMETHODS (DeliveryMethodID INTEGER PRIMARY KEY, DealerID INTEGER, DeliveryDescription TEXT, DeliveryCost DOUBLE);
-- PaymentType: 0 LocalPayOrCash, 1 BankAccount, 2 MoneyAccount, 3 CreditAccount, 4 TransferDelivery,
-- 5 PickPayAndGo_CreditCard, 6 PickPayAndGo_Transfer
CREATE TABLE ODPAYMENTMETHODS (PaymentMethodID INTEGER PRIMARY KEY, DealerID INTEGER, PaymentType INTEGER,
  PaymentMethodDescription TEXT, PaymentInstructions TEXT, PaymentCreditLimit DOUBLE);
CREATE TABLE ODPICKPOINTS (PickPointID INTEGER PRIMARY KEY, DealerID INTEGER, PickPointName TEXT, PickPointAddress TEXT, PickPointCost DOUBLE);
-- Each row is an order number given (OrderControl.getAvailableOrder).
CREATE TABLE ODORDERS (OrderID INTEGER PRIMARY KEY AUTOINCREMENT, DealerID INTEGER, DealerOrderNumber TEXT, OrderDate DATETIME);
CREATE TABLE ODCUSTOMERS (CustomerRowID INTEGER PRIMARY KEY AUTOINCREMENT, CustomerInternalID INTEGER, CustomerID TEXT,
  DealerID INTEGER, CreationUser TEXT, CustomerLogin TEXT, CustomerPassword TEXT, CustomerBalance DOUBLE, CustomerCredit DOUBLE,
  CustomerName TEXT, CustomerSurname TEXT, CustomerCompany TEXT, CustomerNIF TEXT, CustomerAddress TEXT, CustomerCity TEXT,
  CustomerPostalCode TEXT, CustomerProvince TEXT, CustomerCountry TEXT, CustomerTelephone TEXT, CustomerMobile TEXT, CustomerEmail TEXT);

-- Product side (PRBDManager). iWorkType: 1 print, 2 album, 3 gift, 4 composition.
CREATE TABLE PRDEALERLISTPRODUCTS (IdListProduct INTEGER, DealerID INTEGER);
CREATE TABLE PRFOLDERSTRUCTS (IdFolder INTEGER PRIMARY KEY, FolderName TEXT, WorkType INTEGER);
CREATE TABLE PRPRODUCTS (IDProducto INTEGER PRIMARY KEY, CodigoProducto TEXT, ProductName TEXT, ProductDescription TEXT,
  iWorkType INTEGER, Width DOUBLE, Height DOUBLE, MinDPI INTEGER, Path TEXT, PathMiniatura TEXT, IdFolder INTEGER,
  IdListProduct INTEGER, ToDownload BOOLEAN DEFAULT 0, Downloaded BOOLEAN DEFAULT 0);
CREATE TABLE PRPRINTS (IDProducto INTEGER PRIMARY KEY, PrintWidth DOUBLE, PrintHeight DOUBLE, NivelOptimizacion INTEGER, PaperSurface INTEGER);
-- BillingMode: 0 mandatory tiers, 1 each copy, 2 whole job
CREATE TABLE PRPRIZES (PriceID INTEGER PRIMARY KEY, IDProducto INTEGER, PriceFrom INTEGER, PriceTo INTEGER,
  PriceValue TEXT, PriceNumericalValue DOUBLE, BillingMode INTEGER);

-- The laboratory, its FTP server on this machine.
INSERT INTO ODLABORATORIES VALUES (1, 'Laboratorio', NULL, '127.0.0.1', 'idesk', 'idesk', 21);
-- The dealer of config.xml (DealerId 1).
INSERT INTO ODDEALERS VALUES (1, 1, 'Tienda de fotos', '');
INSERT INTO ODPAYMENTMETHODS VALUES (1, 1, 0, 'Pago en tienda', 'Pague en efectivo al recoger el pedido', 0);
INSERT INTO ODDELIVERYMETHODS VALUES (1, 1, 'Correo ordinario', 3.5);
INSERT INTO ODDELIVERYMETHODS VALUES (2, 1, 'Mensajería', 6.0);
INSERT INTO ODPICKPOINTS VALUES (1, 1, 'Tienda', 'Calle Mayor 1', 0);
INSERT INTO ODPICKPOINTS VALUES (2, 1, 'Centro comercial', 'Avenida del Sol 20', 1.0);

INSERT INTO PRDEALERLISTPRODUCTS VALUES (1, 1);
INSERT INTO PRFOLDERSTRUCTS VALUES (1, 'Productos', 1);
INSERT INTO PRPRODUCTS (IDProducto, CodigoProducto, ProductName, ProductDescription, iWorkType, Width, Height, MinDPI, Path, PathMiniatura, IdFolder, IdListProduct, Downloaded) VALUES
  (1, 'P10x15', 'Copia 10x15', 'Copia en papel de 10x15 cm', 1, 152, 102, 150, '', '', 1, 1, 1),
  (2, 'P13x18', 'Copia 13x18', 'Copia en papel de 13x18 cm', 1, 178, 127, 150, '', '', 1, 1, 1),
  (3, 'P20x30', 'Copia 20x30', 'Copia en papel de 20x30 cm', 1, 305, 203, 150, '', '', 1, 1, 1),
  (4, 'A2020', 'Álbum 20x20', 'Álbum de 20 páginas de 20x20 cm', 2, 200, 200, 150, '\Albums\A2020.xml', '\Albums\A2020.jpg', 1, 1, 1),
  (5, 'G-TAZA', 'Taza', 'Taza de cerámica con su foto', 3, 200, 85, 150, '\Gifts\G-TAZA.xml', '\Gifts\G-TAZA.jpg', 1, 1, 1),
  (6, 'C3040', 'Collage 30x40', 'Composición de fotos en 30x40 cm', 4, 400, 300, 150, '\Compositions\C3040.xml', '\Compositions\C3040.jpg', 1, 1, 1);
INSERT INTO PRPRINTS VALUES (1, 152, 102, 80, 4), (2, 178, 127, 80, 2), (3, 305, 203, 90, 8);
INSERT INTO PRPRIZES VALUES
  (1, 1, 1, 49, '0.30', 0.30, 1), (2, 1, 50, 999, '0.20', 0.20, 1),
  (3, 2, 1, 49, '0.60', 0.60, 1), (4, 2, 50, 999, '0.45', 0.45, 1),
  (5, 3, 1, 999, '2.50', 2.50, 1),
  (6, 4, 1, 999, '29.90', 29.90, 2),
  (7, 5, 1, 999, '12.00', 12.00, 2),
  (8, 6, 1, 999, '19.90', 19.90, 2);
