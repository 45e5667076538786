/*
 * Starts the application in a fixed order. The message-box controller is loaded first because the
 * requirement and instance checks report through it. Then the Windows version and screen size are
 * checked, a running instance is handled, and only then is the album module initialized and the
 * workflow run. The album module is terminated after the message loop returns or init fails, but
 * an exception skips that step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.IO;
using System.Diagnostics;
using fenvavik.ODBDManager;
using fenvavik.iDeskCart;
using fenvavik.iDeskAlbum;
using fenvavik.Splash;
using fenvavik.iDeskMoreProducts;
using System.Drawing.Imaging;
using fenvavik.OrderManager;
using fenvavik.utils;
using fenvavik.utils.MultiLanguage;
using fenvavik.utils.CheckRequeriments.Objects;


namespace fenvavik.iDesk
{
	/// <summary>
	/// MainClass2 holds the application entry point. It is used to Initialize, Run and Terminate the application.
	/// </summary>
	public class MainClass2
	{
		#region Methods
		#region Used for all modules, DONT MODIFY
		#region Data
		/// <summary>
		/// Shared by every start-up check and set by loadMessageBoxControl, which Main calls before
		/// anything that uses it.
		/// </summary>
		public static iDeskMessageBoxController oMessageBoxControl ;
		#endregion

		/// <summary>
		/// StartUp Routine. This is the Module Entry Point.
		/// </summary>
		[STAThread]
		private static void Main(string[] args) 
		{
			//LOAD EXTERNAL MESSAGE BOX CONTROLLER
			loadMessageBoxControl();

			//CHECK SYSTEM REQUISITES
			if(!checkRequisites())
				return;

			//KILL INSTANCES OF PROCESS
			if(	!killInstances())
				return;

			WorkFlow3 oWF = null;
			try 
			{
				//Initilize all modules
				initializeModules();
				//start the WF
				oWF = new WorkFlow3();
				// If init fails, no message loop starts and execution falls through to
				// terminateModules below.
				if(oWF.init() )
				{
					oWF.start();
					// Runs a message loop with no main form, so it returns only after something
					// calls Application.Exit or ExitThread.
					Application.Run();	
				}
				else
				{
					Application.Exit();
				}
				terminateModules();
			}
			catch(System.ApplicationException)
			{
				// An ApplicationException exits silently, while any other exception first shows
				// its type, message and stack.
				Application.Exit();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Type: " + ex.GetType().ToString() + "\nError " + ex.Message + "\nStack: " + ex.StackTrace );
				Application.Exit();
			}
			Application.Exit();
		}

		private static void initializeModules()
		{
			iDeskAlbumModule.Initialize();
		}

		private static void terminateModules()
		{
			iDeskAlbumModule.Terminate();
		}
		
		#region CheckRequisites
		private static bool checkRequisites()
		{
			ArrayList windowsVersionList = new ArrayList();
			windowsVersionList.Add(CheckWindowsVersion.Windows.Windows98);
			windowsVersionList.Add(CheckWindowsVersion.Windows.WindowsNT);
			windowsVersionList.Add(CheckWindowsVersion.Windows.WindowsXP);

			CheckWindowsVersion checkWindows = new CheckWindowsVersion(windowsVersionList);
			if (!checkWindows.executeCommand())
			{
				oMessageBoxControl.ShowMessage(null,"Este programa solo funciona con sistemas operativos Windows 98 y superiores." + 
					"\nThis application requires Windows 98 or above.",MessageType.Info, "OK");
				return false;
			}

			// 1024 by 768 is the minimum passed to the check, and a failure shows the message and
			// stops start-up.
			CheckScreenResolution checkScreen = new CheckScreenResolution(1024,768);
			if (!checkScreen.executeCommand())
			{	
				oMessageBoxControl.ShowMessage(null,"This program needs at least a screen resolution of  1024 x 768 pixels." + 
					"Please select a higher resolution value in your Windows setup.",MessageType.Info, "OK");
				return false;
			}
			
			return true;
		}
		#endregion
		#region Kill instance of program if is running
		private static bool killInstances()
		{
			try
			{
				RunningInstance oAppRunningInstance = new RunningInstance();
				// When isMutex() returns false the user is asked: Cancel stops start-up, and
				// Accept calls isMutex(true) and continues.
				if(!oAppRunningInstance.isMutex())
				{
					if(oMessageBoxControl.ShowMessage(null,"Another instance of the program found. If you press Accept a new instance will be opened and you will lose all the work. Do you want to continue?",MessageType.Info, "Accept","Cancel") == DialogResult.Cancel)
					{
						Application.Exit();
						return false;
					}
					oAppRunningInstance.isMutex(true);
					return true;
				}
				return true;
			}
			catch
			{
				// Any exception from the instance check lets start-up continue.
				return true;
			}
		}
		#endregion

		#region MessageBoxControl
		private static void loadMessageBoxControl()
		{
			string  strConfigDirectory = "";
			string strImgDirectory = "";
			string strConfigFile = "";
			iDeskMessageBoxAppearance oAppearance = new iDeskMessageBoxAppearance();
			// All paths hang off the executable's folder: Data\Img\MessageBoxes for images and
			// Data\Config\MessageBoxes\MessageBoxConfig.xml for appearance.
			strConfigDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),@"Data\");
			strImgDirectory =Path.Combine( strConfigDirectory,@"Img\MessageBoxes");
			strConfigFile = Path.Combine(strConfigDirectory,@"Config\MessageBoxes\MessageBoxConfig.xml");
			// Replaces the default appearance created above with the one loaded from the XML file.
			oAppearance = (iDeskMessageBoxAppearance)ConfigManager.Load(strConfigFile, typeof(iDeskMessageBoxAppearance));
			oMessageBoxControl = new iDeskMessageBoxController(strImgDirectory,oAppearance);
		}
		#endregion

		#endregion
		#endregion

		
		/// <summary>
		/// Same empty handler as in MainClass; it does nothing with the event.
		/// </summary>
		public static void Application_ThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
		{
		}
 	}
}
