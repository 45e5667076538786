/*
 * Builds the working order, its folders and the image catalogue, then starts the chosen product
 * module: prints, or an album, composition or gift. createOrder must run first, because it fills
 * myOrder and the Orders and WorkFolder paths that constructCatalog and startModule read.
 * constructCatalog copies each selected image into those folders and returns one InfoPicture per
 * image. startModule hands that catalogue, the order and its prices to the module controllers. The
 * remaining handlers move the user between the print panel, the print product panel, module
 * selection and the more-products screen, using bAddingMoreProducts to choose where to return.
 */
namespace fenvavik.iDesk
{
	#region using statements
	using System;
	using System.IO;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Resources;
	using Splash;
	using iDeskSelectModule;
	using Infragistics.Win.UltraWinDataSource;
    using Infragistics.Win.UltraWinGrid;
	using fenvavik.utils.Database;
	using fenvavik.utils.MultiLanguage;
	using fenvavik.ProfessionalAlbumModel;
    using fenvavik.utils.Image;
    using GardeRio;
	using ManagementWebServices;
	using fenvavik.UpdaterWebServices;
    using fenvavik.PRBDManager.Prizes;
    #endregion using statements

    /// <summary>
	/// Workflow Controller
	/// </summary>
	public partial class WorkFlow3
	{
		#region Inicialización de la aplicación
        
        /// <summary>
		/// metodo utilizado sólo dentro del proceso de selección y preparación del Album/Composición/Regalo/Impreso
		/// </summary>
		private void createOrder()
		{
			// Three cases: with no order yet, a fresh order is fetched and fully set up; with an
			// order but no products being added, a fresh order replaces it; when more products are
			// being added, the current order and its folders are kept.
			if(myOrder == null)
			{
                // printCount is reset only for a brand-new order, since constructCatalog later
                // recomputes it from the files already in the order folder.
                printCount = 0;
				try
				{
					//inicializamos la orden
					fenvavik.ODBDManager.Orders.OrderControl oOrderDBLocalControl = new fenvavik.ODBDManager.Orders.OrderControl(bd);
					// The local order database hands out the next free order for the configured
					// dealer; its DealerOrderNumber later names both order folders.
					myOrder = oOrderDBLocalControl.getAvailableOrder(oConfig.DealerId);
					myOrder.PickPointKey = oConfig.ActivationKey;
				}
				catch
				{
					// Any failure while getting the order is rethrown as a translated message, so
					// callers see only that text and not the original exception.
					throw new Exception(MyTranslator.Literal("MSGErrorOrderBDLocalFunction", "getAvaliableOrder", "loadOrder"));
				}

				// Dealer, retail and SoftwareID are set here only for a brand-new order; the
				// replacement branch below sets only the dealer.
				myOrder.Dealer = myDealer;
				if (myRetail != null)
				{
					myOrder.RetailID = myRetail.RetailInternalID;
					myOrder.Retail = myRetail;
				}
				myOrder.SoftwareID = 1;
			}
            else if (bAddingMoreProducts == false)
			{
                new fenvavik.OrderModel.Order();
				try
				{
					fenvavik.ODBDManager.Orders.OrderControl oOrderDBLocalControl = new fenvavik.ODBDManager.Orders.OrderControl(bd);
					// Replacing the order gives the next product its own order number and so its
					// own folders, which the code below wipes and recreates.
					myOrder = oOrderDBLocalControl.getAvailableOrder(oConfig.DealerId);
                }
				catch
				{
					throw new Exception(MyTranslator.Literal("MSGErrorOrderBDLocalFunction", "getAvaliableOrder", "loadOrder"));
				}

				myOrder.Dealer = myDealer;
			}
            String folder;
            // For a new or replaced order, both the Orders and WorkFolder subfolders are deleted
            // with their contents and recreated, so files left under the same order number never
            // reach the new order.
            if (bAddingMoreProducts == false)
            {
                /*cream los paths donde guardar los archivos generados para la order*/
                folder = Path.Combine(sDataFolder, "Orders\\" + myOrder.DealerOrderNumber);
                /*si existían, los eliminamos*/
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                /*creamos el path */
                Directory.CreateDirectory(folder);
                // IOFPath is the order's output folder; in print mode constructCatalog copies
                // images there and counts its files to continue numbering.
                myOrder.IOFPath = folder;

                // The work folder is reused for the module's own files; in the
                // adding-more-products case only its path is rebuilt, and its contents stay.
                folder = Path.Combine(sDataFolder, "WorkFolder\\" + myOrder.DealerOrderNumber);
                /*si existían, los eliminamos*/
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                /*creamos el path del directorio de trabajo*/
                Directory.CreateDirectory(folder);
            }
            else
            {
                // Keeping the existing work folder lets a further product join the files already
                // made for the same order.
                folder = Path.Combine(sDataFolder, "WorkFolder\\" + myOrder.DealerOrderNumber);
            }
            
			//una vez tengamos la orden, el workpath y los parametros de la operación, pasamos las paths a los controladores necesarios para que 
			//la actividad pueda continuar
            switch (mySelection)
			{
				// Prints need only the order; the work folder is not passed to either print
				// controller.
				case ModuleSelection.PRINT:
					oPrintControl.Order = myOrder;
                    oPrintProductControl.Order = myOrder;
					break;
				//mezclamos albumes con composer con regalos
				case ModuleSelection.ALBUMCOMPOSERGIFT:
					// Only the controller for the selected product gets the work folder; the
					// others are set to empty, and constructCatalog and startModule choose the
					// active product by which WorkPath is non-empty. The checks run album, gift,
					// composition, so if more than one product were set, the last one checked
					// would keep the folder.
					if (oSelectProductControl.Album != null)
					{
						oGiftControl.WorkPath = oCompControl.WorkPath = string.Empty;
						oAlbumControl.WorkPath = folder;
						oAlbumControl.Order = myOrder;
					}
					if (oSelectProductControl.Gift != null)
					{
						oAlbumControl.WorkPath = oCompControl.WorkPath = string.Empty;
						oGiftControl.WorkPath = folder;
                        oGiftControl.Order = myOrder;
					}
					if (oSelectProductControl.Composition != null)
					{
						oGiftControl.WorkPath = oCompControl.WorkPath = string.Empty; 
						oCompControl.WorkPath = folder;
						oCompControl.Order = myOrder;
					}
					break;
			}
		}

        /// <summary>
        /// Construye la estructura de los catalogos para los módulos de albumes, composer y regalos
        /// </summary>
        /// <param name="SelectedPaths">direcciones de las imagenes seleccionadas</param>
        /// <param name="SelectedBitmaps">imagenes seleccionadas en bitmaps</param>
        /// <returns>catálogo de imagenes</returns>
        private Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[] constructCatalog(string[] SelectedPaths, Bitmap[] SelectedBitmaps)
        {
            // Preparamos la barra de carga
            oMessageBoxProgressBar.ShowProgress(myForm, MyTranslator.Literal("MSGPrepareToCopyImages"), true);
            // Progress runs from 0 to 90 while copying images and jumps to 100 at the end.
            oMessageBoxProgressBar.Progress = 0;
            oMessageBoxProgressBar.ShowWindow();

            string sDest = string.Empty;
            string sDestOriginal = string.Empty;
            string sDestScreen = string.Empty;
            string sDestStamp = string.Empty;
            string sIOFDest = string.Empty;

            //control del tamáño de los collages
            int lMaxDpScreenSize = 0;

            // One entry per selected path, at the same index; in the non-print branches
            // SelectedBitmaps must have at least as many items, because it is read with the same
            // index.
            Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[] returnArray = new Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[SelectedPaths.Length];

            //Resolución mas alta aceptada en el composer o album
            if (mySelection == ModuleSelection.ALBUMCOMPOSERGIFT)
            {
                // The first product whose controller has a work path and whose model is loaded
                // sets the destination folder and the largest screen size, checked in the order
                // album, composition, gift.
                if (oAlbumControl.WorkPath != "" && myAlbum != null)
                {
                    // When no saved album is being loaded, images go in a per-job subfolder built
                    // from the order's job count; when an album is loaded from pathToLoadAlbum,
                    // they go straight into the album work path.
                    if (pathToLoadAlbum == "")
                    {
                        sDest = oAlbumControl.WorkPath + "\\" + myOrder.NumberOfJobs + 1;
                    }
                    else
                    {
                        sDest = oAlbumControl.WorkPath+"\\";
                    }

                    if (myAlbum.Width > myAlbum.Height)
                    {
                        // The longer side, divided by 25.4 (millimetres to whole inches,
                        // truncated), times the minimum DPI gives the pixel limit. For example,
                        // 300 wide: 300 / 25.4 = 11.81, truncated to 11, times 300 DPI gives 3300
                        // pixels.
                        lMaxDpScreenSize = (int)(myAlbum.Width / 25.4) * myAlbum.MinDPI;
                    }
                    else
                    {
                        lMaxDpScreenSize = (int)(myAlbum.Height / 25.4) * myAlbum.MinDPI;
                    }
                }
                else if (oCompControl.WorkPath != "" && myComposition != null)
                {
                    // Compositions and gifts always use a per-job subfolder, with the same
                    // longest-side pixel limit as albums.
                    sDest = oCompControl.WorkPath + "\\" + myOrder.NumberOfJobs + 1;
                    if (myComposition.Width > myComposition.Height)
                    {
                        lMaxDpScreenSize = (int)(myComposition.Width / 25.4) * myComposition.MinDPI;
                    }
                    else
                    {
                        lMaxDpScreenSize = (int)(myComposition.Height / 25.4) * myComposition.MinDPI;
                    }
                }
                else if (oGiftControl.WorkPath != "" && myGift != null)
                {
                    sDest = oGiftControl.WorkPath + "\\" + myOrder.NumberOfJobs + 1;
                    if (myGift.Width > myGift.Height)
                    {
                        lMaxDpScreenSize = (int)(myGift.Width / 25.4) * myGift.MinDPI;
                    }
                    else
                    {
                        lMaxDpScreenSize = (int)(myGift.Height / 25.4) * myGift.MinDPI;
                    }
                }

                // Obtenemos los Paths para la generación del catálogo
                if (!Directory.Exists(sDest))
                {
                    Directory.CreateDirectory(sDest);
                }
                // Each product folder holds three subfolders: ORIGINAL for full or reduced copies,
                // SCREEN for screen images and STAMP for PNG thumbnails.
                sDestOriginal = Path.Combine(sDest, "ORIGINAL");
                if (!Directory.Exists(sDestOriginal))
                {
                    Directory.CreateDirectory(sDestOriginal);
                }
                sDestScreen = Path.Combine(sDest, "SCREEN");
                if (!Directory.Exists(sDestScreen))
                {
                    Directory.CreateDirectory(sDestScreen);
                }
                else if (oCompControl.WorkPath!="" && myComposition!=null)
                {
                    // When SCREEN already exists, its files are deleted for a composition or gift,
                    // but an album keeps its earlier screen images.
                    foreach (string filename in Directory.GetFiles(sDestScreen))
                    {
                        File.Delete(filename);
                    }
                }
                else if (oGiftControl.WorkPath != "" && myGift != null)
                {
                    foreach (string filename in Directory.GetFiles(sDestScreen))
                    {
                        File.Delete(filename);
                    }
                }
                sDestStamp = Path.Combine(sDest, "STAMP");
                if (!Directory.Exists(sDestStamp))
                {
                    Directory.CreateDirectory(sDestStamp);
                }
            }
            // Flujo Común para la generación de imagenes

            // Obtenemos el numero de la imagen con el que se comenzará.
            int lImgCounter = 0;
            // Numbering continues after the images already listed in an existing catalog.xml, so
            // new files don't overwrite earlier ones in the same folder.
            string sImageInfo = null;
            if (File.Exists(Path.Combine(sDest, "catalog.xml")))
            {
                lImgCounter = GetNextImage(Path.Combine(sDest, "catalog.xml"));
            }
            else if (mySelection == ModuleSelection.PRINT)
            {
                //صحافة تعطيه من اين يبدا اعطاء الاسماء للملفات الجديدة
                printCount = Directory.GetFiles(myOrder.IOFPath).Length;
                // In print mode the next number is the count of files already in the order folder,
                // so images added later take names after the earlier ones.
                lImgCounter = printCount;
            }

            // Each image is copied and described in turn; the files are named imx plus an
            // eight-digit counter, for example imx00000007.jpg for counter 7.
            for (int y = 0; y < SelectedPaths.Length; y++)
            {
                oMessageBoxProgressBar.Text = MyTranslator.Literal("MSGCopyImage", Path.GetFileName(SelectedPaths[y]));

                // Print mode copies each image once, under its new name, into the order folder and
                // makes no screen or stamp versions.
                if (mySelection == ModuleSelection.PRINT)
                {
                    //------------ OPTIMIZATION --------
                    // creamos la ruta de salida de la imagen del módulo de fotos
                    String sPathOut = Path.Combine(Path.Combine(sDataFolder, "Orders\\" + myOrder.DealerOrderNumber), Path.GetFileName(SelectedPaths[y]));
                    // The print copy keeps the extension in its original case, while the other
                    // branch lowercases it.
                    String sExt = Path.GetExtension(SelectedPaths[y]);
                    String sFileName = Path.GetFileName(SelectedPaths[y]);
                    // Creamos un nuevo nombre para la imagen
                    sIOFDest = Path.Combine(Path.Combine(sDataFolder, "Orders\\" + myOrder.DealerOrderNumber),
                                    String.Format("imx{0:D8}{1}", lImgCounter, sExt));
                    // copiamos la imagen al directorio de salida con el nombre nuevo
                    File.Copy(SelectedPaths[y], sIOFDest, true);
                    // Setting the attributes to Normal clears attributes such as read-only copied
                    // from the source, which would otherwise stop the recursive Directory.Delete
                    // in createOrder.
                    File.SetAttributes(sIOFDest, FileAttributes.Normal);
                    //------------ OPTIMIZATION --------
                    
                    returnArray[y] = new Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture();
                    // Print entries get the loop index as Id, while module entries get the running
                    // file counter.
                    returnArray[y].Date = imgProc.ObtainDate(SelectedPaths[y]);
                    returnArray[y].Id = y;
                    // When the image can't be read, the flags are all flipped: corrupt and
                    // downloaded set, photo and usable cleared.
                    if (imgProc.GetImageInfo(SelectedPaths[y], ref returnArray[y].Width, ref returnArray[y].Height, ref sImageInfo))
                    {
                        returnArray[y].IsCorrupt = false;
                        returnArray[y].IsDownloaded = false;
                        returnArray[y].IsPhoto = true;
                        returnArray[y].IsUsable = true;
                    }
                    else
                    {
                        returnArray[y].IsCorrupt = true;
                        returnArray[y].IsDownloaded = true;
                        returnArray[y].IsPhoto = false;
                        returnArray[y].IsUsable = false;
                    }
                    // Key is the bare source file name in print mode and the full ORIGINAL path in
                    // module mode.
                    returnArray[y].Key = sFileName;
                    returnArray[y].MediaNum = 1;
                    returnArray[y].MPixels = returnArray[y].Height * returnArray[y].Width;
                    returnArray[y].OriginalPath = SelectedPaths[y];
                    returnArray[y].OriginalExtension = sExt;
                    returnArray[y].Original = sIOFDest;
                    // Original, Screen and Stamp all point to the same copied file, since prints
                    // make no other versions.
                    returnArray[y].Screen = sIOFDest;
                    returnArray[y].Stamp = sIOFDest;
                    // Size is taken from the source file, not the copy.
                    returnArray[y].Size = new FileInfo(SelectedPaths[y]).Length;
                }
                else
                {
                    string ext = Path.GetExtension(SelectedPaths[y]).ToLower();

                    string sOriginalFile = Path.Combine(sDestOriginal, String.Format("imx{0:D8}{1}", lImgCounter, ext));
                    // Screen and stamp names add an eight-hex-digit suffix from the hash of a new
                    // GUID, so each run gives new file names even for the same counter.
                    String basename = String.Format("imx{0:D8}{1}", lImgCounter, "") + "_" + System.Guid.NewGuid().ToString("N").GetHashCode().ToString("X8");
                    string sScreenFile = Path.Combine(sDestScreen, basename + ".jpg");
                    string sStampFile = Path.Combine(sDestStamp, basename + ".png");
                    try
                    {
                        // Borramos las imagenes anteriores
                        if (File.Exists(sOriginalFile))
                        {
                            // Any earlier file with the same ORIGINAL name is removed first, and a
                            // failed delete is ignored; the copy or thumbnail below overwrites it
                            // anyway.
                            File.Delete(sOriginalFile);
                        }
                    }
                    catch { }

                    returnArray[y] = new Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture();
                    returnArray[y].Date = imgProc.ObtainDate(SelectedPaths[y]);
                    returnArray[y].Id = lImgCounter;
                    if (imgProc.GetImageInfo(SelectedPaths[y], ref returnArray[y].Width, ref returnArray[y].Height, ref sImageInfo))
                    {
                        returnArray[y].IsCorrupt = false;
                        returnArray[y].IsDownloaded = false;
                        returnArray[y].IsPhoto = true;
                        returnArray[y].IsUsable = true;
                    }
                    else
                    {
                        returnArray[y].IsCorrupt = true;
                        returnArray[y].IsDownloaded = true;
                        returnArray[y].IsPhoto = false;
                        returnArray[y].IsUsable = false;
                    }
                    returnArray[y].Key = sOriginalFile;
                    returnArray[y].MediaNum = 1;
                    returnArray[y].MPixels = returnArray[y].Height * returnArray[y].Width;
                    returnArray[y].OriginalPath = SelectedPaths[y];
                    returnArray[y].OriginalExtension = ext;
                    returnArray[y].Original = sOriginalFile;
                    returnArray[y].Screen = sScreenFile;
                    returnArray[y].Stamp = sStampFile;
                    returnArray[y].Size = new FileInfo(SelectedPaths[y]).Length;
                    // Images above 10 million pixels (integer division) are reduced to 1.2 times
                    // the pixel limit found above; smaller ones are copied unchanged. For example,
                    // 4000 x 3000 = 12,000,000, which gives 12 and so is reduced; with the 3300
                    // limit the target is 3960. By contrast, 3648 x 2736 = 9,980,928 gives 9 and
                    // is copied.
                    if (returnArray[y].MPixels / 1000000 > 10 && mySelection!=ModuleSelection.PRINT)
                        imgProc.GenerateThumbnail(SelectedPaths[y], returnArray[y].Original, (int)(lMaxDpScreenSize * 1.2));
                    else
                        File.Copy(SelectedPaths[y], returnArray[y].Original, true);
                }
                // Module products get the caller's bitmap saved as the PNG stamp; print mode
                // already pointed Stamp at the copied image.
                if (mySelection != ModuleSelection.PRINT)
                    ImageProcessing.SaveBitmapAsPng(SelectedBitmaps[y], returnArray[y].Stamp);

                // Integer scaling to 90 percent: with 3 images the bar shows 30, 60 and 90.
                oMessageBoxProgressBar.Progress = Convert.ToInt32((y + 1) * 90 / SelectedPaths.Length);
                // DoEvents lets the progress window repaint during the long copy loop, and also
                // lets other queued UI events run in the middle of it.
                Application.DoEvents();
                lImgCounter++; ;
            }

            //Indicamos que el proceso ha terminado
            oMessageBoxProgressBar.Progress = 100;
            // The progress window is closed before returning, so the caller starts with no
            // progress dialog open.
            oMessageBoxProgressBar.CloseProgress();
            Application.DoEvents();

            return returnArray;
        }

        /// <summary>
        /// Handler to the event of the end dowload of the product
        /// </summary>
        /// <param name="error">flag for operation finished with error</param>
        private void myCatalog_OnDownloadTemplateEnd(bool error, fenvavik.ProductModel.Products.Product prod)
        {
            // si el error es false, entonces marcamos el producto como descargado y actualizamos el dataset.
            if (error)
            {
                // On error nothing is marked as downloaded; only the message is shown.
                oMessageBoxControl.ShowMessage(myForm, "Error descargando la plantilla", MessageType.ERROR, "Aceptar");
            }
            else
            {
                // iWorkType picks the product kind: 2 album, 4 composition, 3 gift. The cast
                // expects prod to be that subclass.
                if (prod.iWorkType == 2) //ALBUM
                {
                    fenvavik.ProductModel.Products.Album album = (fenvavik.ProductModel.Products.Album)prod;
                    fenvavik.PRBDManager.Albums.AlbumControl albumControl = new fenvavik.PRBDManager.Albums.AlbumControl(bd);
                    // The product is looked up again by its product code to get its database ID,
                    // which is what the download mark is stored under.
                    album = albumControl.findAlbumByProductCode(album.CodigoProducto);
                    albumControl.markAsDownloadByProductIDAccess(album.IDProducto, false, true);
                }
                if (prod.iWorkType == 4) //COMPOSER
                {
                    fenvavik.ProductModel.Products.Composition composition = (fenvavik.ProductModel.Products.Composition)prod;
                    fenvavik.PRBDManager.Compositions.CompositionControl compositionControl = new fenvavik.PRBDManager.Compositions.CompositionControl(bd);
                    composition = compositionControl.findCompositionByProductCode(composition.CodigoProducto);
                    compositionControl.markAsDownloadByProductIDAccess(composition.IDProducto, false, true);
                }
                if (prod.iWorkType == 3) //REGALOS
                {
                    fenvavik.ProductModel.Products.Gift gift = (fenvavik.ProductModel.Products.Gift)prod;
                    fenvavik.PRBDManager.Gifts.GiftControl giftControl = new fenvavik.PRBDManager.Gifts.GiftControl(bd);
                    gift = giftControl.findGiftByProductCode(gift.CodigoProducto);
                    giftControl.markAsDownloadByProductIDAccess(gift.IDProducto, false, true);
                }

            }
            // The download message is hidden both on success and on error.
            oSelectProductControl.VisibleDownloadTemplateMessage = false;
        }
        #endregion Inicialización de la aplicación

        #region Comunicación con los controladores de cada sección
		/// <summary>
		/// Metodo que inicializa cada una de las pantallas de los módulos de través de sus controladores 
		/// </summary>
		/// <param name="infos">estructura que almacena la información del catalogo de imagenes</param>
		/// <param name="stamps">array de estructuras bitmap que almacena los stamps de las imagenes del catalogo </param>
		private void startModule(Fenvavik.ImageAlbum.Catalogacion.Imagenes.InfoPicture[] infos, Bitmap[] stamps)
		{
			// Each stamp must match the catalogue entry at the same index; different lengths stop
			// with an exception before any state changes.
			if (infos.Length != stamps.Length)
			{
				throw new Exception("Array Sizes doesn't match");
			}

			if (mySelection == ModuleSelection.PRINT)
			{
                // The three tables are cleared first, so a repeated call does not add keys that
                // are already present.
                hashPrices.Clear();
                hashPrints.Clear();
                hashImages.Clear();

                fenvavik.PRBDManager.Prizes.PrizeControl priceControl = new fenvavik.PRBDManager.Prizes.PrizeControl(bd);

                oMessageBoxProgressBar.ShowProgress(myForm, MyTranslator.Literal("CalculatingInformation"), true);
                oMessageBoxProgressBar.Progress = 0;
                oMessageBoxProgressBar.ShowWindow();

                // Creamos los hashTables necesarios para la comunicacion de la información con la consola de impresión
                for (int i = 0; i < myPrints.Length; i++)
                {
                    // Orden records each print product's position in myPrints, and both tables are
                    // keyed by product code.
                    myPrints[i].Orden = i;
                    hashPrints.Add(myPrints[i].CodigoProducto, myPrints[i]);
                    fenvavik.ProductModel.Price[] priceList = priceControl.findPrizesByProductCode(myPrints[i].CodigoProducto);

                    hashPrices.Add(myPrints[i].CodigoProducto, priceList);
                }

                for (int i = 0; i < infos.Length; i++)
                {
                    ImageDisplayInfo imgDspInfo = new ImageDisplayInfo();
                    imgDspInfo.Bitmap = stamps[i];
                    // Display IDs start at 1, so image i is stored under key i + 1.
                    imgDspInfo.Id = i + 1;
                    imgDspInfo.Name = Path.GetFileName(infos[i].Original);
                    imgDspInfo.OriginalName = Path.GetFileName(infos[i].OriginalPath);
                    imgDspInfo.Width = infos[i].Width;
                    imgDspInfo.Height = infos[i].Height;
                    hashImages.Add(i + 1, imgDspInfo);
                    // This loop fills the bar up to 50 percent; DeskPrint_SetImageProgress maps
                    // later progress into the upper half.
                    oMessageBoxProgressBar.Progress = Convert.ToInt32((i + 1) * 50 / infos.Length);
                }

                // Posibilidades de ajuste del producto
                fenvavik.ProductModel.ProductAdjust[] adjust = new fenvavik.ProductModel.ProductAdjust[2];
                // Both controllers get the same two fit options, FILL and BESTFIT, and the same
                // price, print and order objects.
                adjust[0] = new fenvavik.ProductModel.ProductAdjust("FILL");
                adjust[1] = new fenvavik.ProductModel.ProductAdjust("BESTFIT");

                // Pasamos los requisitos
                oPrintControl.Prices = hashPrices;
                oPrintControl.Prints = hashPrints;
                oPrintControl.Order = myOrder;
                oPrintControl.Adjust = adjust;

                oPrintProductControl.Prices = hashPrices;
                oPrintProductControl.Prints = hashPrints;
                oPrintProductControl.Order = myOrder;
                oPrintProductControl.Adjust = adjust;
                // Selections are cleared before the product panel is shown, so nothing from an
                // earlier selection stays checked.
                oPrintProductControl.UnselectAll();

                // Cambiamos de panel
                oPrintProductControl.Show();
                oSelectFolderControl.Hide();
                
                // Pasamos las imagenes al controlador para que los stamps le lleguen a las string.
                oPrintControl.Images = hashImages;
                oMessageBoxProgressBar.Progress = 100;
                
                // Cerramos el cuadro de mensaje
                oMessageBoxProgressBar.CloseProgress();
                oMessageBoxProgressBar.CloseProgress2();
			}
			else
			{
				// Module products no longer need the in-memory stamps, since constructCatalog
				// saved them as PNG files, so the bitmaps are disposed before the module starts.
				for (int i = 0; i < stamps.Length; i++)
				{
					if (stamps[i] != null)
					{
						stamps[i].Dispose();
					}
				}

                oMessageBoxProgressBar.CloseProgress();
            
				if (myAlbum != null)
				{
					// Pasamos datos al controlador de álbumes
					oAlbumControl.Catalog = infos;
					oAlbumControl.SetApplicationName(myForm.Text);
                    // Null job or frame lists are replaced with empty arrays before the module
                    // runs; the composition and gift branches below do the same.
                    if (oAlbumControl.Order.JobList == null)
                    {
                        oAlbumControl.Order.JobList = new fenvavik.OrderModel.Job[0];
                    }
                    if (oAlbumControl.Order.FrameList == null)
                    {
                        oAlbumControl.Order.FrameList = new fenvavik.OrderModel.Frame[0];
                    }

                    // Indicamos que, sin importar el albúm, podemos usar advanced color.
                    if (bAdvancedColor == true)
                    {
                        // AdvancedColor is only ever switched on here, never off, so a value
                        // already true on the controller stays true.
                        oAlbumControl.AdvancedColor = true;
                    }

					oAlbumControl.Album = myAlbum;
					oAlbumControl.Cript = bCryptImages;
                    // LoadPath is pathToLoadAlbum, empty for a new album; saving always targets
                    // this order's work folder.
                    oAlbumControl.LoadPath = pathToLoadAlbum;
                    oAlbumControl.SavePath = Path.Combine(sDataFolder, "WorkFolder\\" + myOrder.DealerOrderNumber);
                    if(sCryptWord != null)
                        oAlbumControl.CryptWord = sCryptWord;
                    else
                        oAlbumControl.CryptWord = "";

                    //cargamos la priceList y los precios, que es lo ultimo que nos falta para poder llamar a run()
                    fenvavik.PRBDManager.Prizes.PrizeControl prizeControl = new fenvavik.PRBDManager.Prizes.PrizeControl(bd);
                    fenvavik.ProductModel.Price[] priceList = prizeControl.findPrizesByProductCode(myAlbum.CodigoProducto);
                    // When the album has no prices, one default band is used: quantities 1 to 999
                    // at value 0, billed per job. The composition and gift branches pass the
                    // lookup result as it is.
                    if (priceList == null)
                    {
                        priceList = new fenvavik.ProductModel.Price[1];
                        priceList[0] = new fenvavik.ProductModel.Price();
                        priceList[0].PriceFrom = 1;
                        priceList[0].PriceID = 1;
                        priceList[0].PriceTo = 999;
                        priceList[0].PriceValue = "0";
                        priceList[0].PriceNumericalValue = 0;
                        priceList[0].BillingMode = fenvavik.ProductModel.enumBilling.JOB; 

                    }
					oAlbumControl.PriceList = priceList;
					// Auto-save is turned off when bInternet is set.
					oAlbumControl.EnableAutoSave = !bInternet;

					// Finalmente lanzamos el módulo
					oAlbumControl.run();

				}
				else if (myComposition != null)
				{
					oCompControl.Catalog = infos;
                    if (oCompControl.Order.JobList == null)
                    {
                        oCompControl.Order.JobList = new fenvavik.OrderModel.Job[0];
                    }
                    if (oCompControl.Order.FrameList == null)
                    {
                        oCompControl.Order.FrameList = new fenvavik.OrderModel.Frame[0];
                    }

                    // Indicamos que, sin importar el collage, podemos usar advanced color.
                    if (bAdvancedColor == true)
                    {
                        oCompControl.AdvancedColor = true;
                    }

					oCompControl.Composition = myComposition;
					oCompControl.Cript = bCryptImages;
					// sCryptWord is passed here as it stands, while the album and gift branches
					// turn a null value into an empty string.
					oCompControl.CryptWord = sCryptWord;

                    fenvavik.PRBDManager.Prizes.PrizeControl prizeControl = new fenvavik.PRBDManager.Prizes.PrizeControl(bd);
                    oCompControl.PriceList = prizeControl.findPrizesByProductCode(myComposition.CodigoProducto);

                    oCompControl.SetApplicationName(myForm.Text);
					oCompControl.run();
				}
				else if (myGift != null)
				{
					// Transormamos las seleccionadas en catalogo y las llevamos a la pantalla de edición
					// pasamos al controlador las imagenes
					oGiftControl.Catalog = infos;
                    if (oGiftControl.Order.JobList == null)
                    {
                        oGiftControl.Order.JobList = new fenvavik.OrderModel.Job[0];
                    }
                    if (oGiftControl.Order.FrameList == null)
                    {
                        oGiftControl.Order.FrameList = new fenvavik.OrderModel.Frame[0];
                    }

					oGiftControl.Gift = myGift;
					oGiftControl.Cript = bCryptImages;
                    if (sCryptWord == null)
                        sCryptWord = "";
                    oGiftControl.CryptWord = sCryptWord;

                    fenvavik.PRBDManager.Prizes.PrizeControl prizeControl = new fenvavik.PRBDManager.Prizes.PrizeControl(bd);
                    oGiftControl.PriceList = prizeControl.findPrizesByProductCode(myGift.CodigoProducto);

					oGiftControl.run();
				}
				// After the module's run() returns, the main form is focused and then hidden along
				// with its views.
				myForm.Focus();

				hideViews();
				myForm.Hide();

			}
		}

        /// <summary>
        /// Cancel prints in the print panel
        /// </summary>
        private void DeskPrint_ButtonRight2(object sender, EventArgs e)
        {
            CancelPrint();
        }

        /// <summary>
        /// Process selected prints
        /// </summary>
        private void DeskPrint_ButtonRight1(object sender, EventArgs e)
        {
            //Obtenemos la order controlada en  el controlador del perfesional
            myOrder = oPrintControl.Order;

            // vemos si hemos seleccionado un número de impresiones que no cuadran con los tramos obligatorios
            fenvavik.ProductModel.Price priceTramo = oPrintControl.getPrimerTramo;
            // A BillingMode of 0 on the first price band marks mandatory bands, where the number
            // of prints must be a multiple of PriceTo.
            if (priceTramo != null && priceTramo.BillingMode == 0) //en el caso de tramos obligatorios
            {
                //cogemos el último job añadido
                fenvavik.OrderModel.Job tempJob = myOrder.JobList[myOrder.JobList.Length - 1];
                // Only the most recently added job is checked, so the job list must not be empty
                // here.
                if ((tempJob.PrintsRequested % priceTramo.PriceTo) != 0)
                {
                    // The next full multiple is shown to the user. For example, 25 prints with
                    // PriceTo 10: 25 % 10 = 5, and 25 / 10 = 2, plus 1, gives 3, so the message
                    // shows 30.
                    int iTramoMult = (int)(tempJob.PrintsRequested / priceTramo.PriceTo) + 1;

                    // Cancel leaves the print panel open and returns without changing the order;
                    // Continue goes on with the current count.
                    if (DialogResult.Cancel == oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGTramosInfo", tempJob.PrintsRequested, (priceTramo.PriceTo * iTramoMult)), MessageType.DIALOG, MyTranslator.Literal("SavedAlbumsContinue"), MyTranslator.Literal("SavedAlbumsMSGCancel")))
                        return;
                }
            }

            // cerramos el perfesional
            oPrintControl.Hide();

            // The more-products screen gets the same order the print controller edited.
            oMoreProductsController.Order = myOrder;
            oMoreProductsController.Show();
        }

        /// <summary>
        /// switch back to the print panel
        /// </summary>
        private void DeskPrintProduct_ButtonRight1(object sender, EventArgs e)
        {
            // The product chosen in the product panel becomes the print controller's current print
            // before the panels switch.
            oPrintControl.myPrint = oPrintProductControl.SelectedProduct;

            oPrintProductControl.Hide();
            oPrintControl.Show();
        }

        /// <summary>
        /// Cancel prints in the product panel
        /// </summary>
        private void DeskPrintProduct_ButtonRight2(object sender, EventArgs e)
        {
            CancelPrint();
        }

        /// <summary>
        /// process the cancelling of the prints selection
        /// </summary>
        private void CancelPrint()
        {
            // Nothing is cleared unless the user confirms losing the selected prints.
            if (DialogResult.OK == oMessageBoxControl.ShowMessage(myForm, MyTranslator.Literal("MSGLostSelectedPrints"), MessageType.DIALOG, MyTranslator.Literal("LocaleYes"), MyTranslator.Literal("LocaleNon")))
            {
                // clearImages
                oSelectFolderControl.ClearAll(null, null);
                oPrintControl.ClearImages();

                //clear form
                oPrintControl.Hide();
                oPrintProductControl.Hide();

                // comprobamos si estabamos haciendo mas productos
                // if it's continuing the work go back to the product edition
                if (!bAddingMoreProducts)
                {
                    // When no more products are being added, the user returns to module selection;
                    // otherwise they go back to the more-products screen with the current order.
                    oSelectModuleControl.Show();
                }
                else
                {
                    oMoreProductsController.Order = myOrder;
                    oMoreProductsController.Show();
                }
            }
        }

        /// <summary>
        /// Set the value of the progress bar while we are preparing the images to the print panel
        /// </summary>
        private void DeskPrint_SetImageProgress(int percent)
        {
            // The incoming percent is mapped onto the upper half of the bar. For example, 60
            // percent shows as 50 + 30 = 80.
            oMessageBoxProgressBar.Progress = 50 + (percent / 2);
        }

        #endregion Comunicación con los controladores de cada sección

    }
}
