/*
 * Waits until the active burn unit holds a disc of the chosen media type, which must also be blank
 * unless multisession is set. StartWait does this on the calling thread with a Retry/Cancel
 * message box loop. StartWaitThread does it on a worker thread that reports problems on a
 * WaitForm. The form's cancel button sets a flag shared with that thread and then joins it. Result
 * becomes true only when the thread ends without a cancel.
 */
namespace fenvavik.Burning
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using GardeRio;

	/// <summary>
	/// Descripción breve de WaitController.
	/// </summary>
	public class WaitController
	{
		WaitForm wf;
		private Burn burner;
		private bool cancel;
		private MediaTypes actualType;
		private Thread runWait;
		private bool result;
		private BurnOptions parent;
		/// <summary>
		/// When true, a disc that already holds data is accepted; otherwise only a blank disc
		/// passes the checks.
		/// </summary>
		private bool multis = false; 

	private BurnFoldersLocalization locales;
	/// <summary>
	/// Sets the localized texts of the controller and its wait form
	/// </summary>
	/// 
	public BurnFoldersLocalization Locales
	{
		get { return this.locales; }
		set 
		{ 
			this.locales = value;

			LocaleInsert		= locales.LocaleInsert;
			LocaleNoBlank		= locales.LocaleNoBlank;
			LocaleIncorrectDisk	= locales.LocaleIncorrectDisk;
			LocaleNoDisk		= locales.LocaleNoDisk;

			if (wf != null)
			{
				wf.Locales				= value;
				wf.SetText(string.Format(LocaleInsert, actualType.ToString()));
			}	
		}
	}

	/// <summary>
	/// The media type name, for example "CD", fills {0}. The constructor shows this default, since
	/// Locales can only be set after construction.
	/// </summary>
	public string LocaleInsert = "Inserte un {0} virgen...";
	public string LocaleNoBlank;
	public string LocaleIncorrectDisk;
	public string LocaleNoDisk;


	/// <summary>
	/// Constructor de la clase
	/// </summary>
	public WaitController(Burn burn, MediaTypes mtype, BurnOptions par, bool multisession)
	{
		actualType = mtype;
		parent = par; 
		wf = new WaitForm();
		wf.cancel.Click += new EventHandler(this.cancel_Click);
		wf.TopMost = true;

		wf.SetText(string.Format(LocaleInsert, actualType.ToString()));
		wf.StartPosition = FormStartPosition.CenterParent;

		this.burner					= burn;
		this.cancel					= false;
		this.result					= false;
		this.multis		= multisession;
	}
#region Metodos con thread
	/// <summary>
	/// Start the process where the user has to insert the disk
	/// </summary>
	/// <returns></returns>
	public bool StartWait()
	{
		bool bResultado = true;
		string errormessage;

		// If the disc is ready on the first check, this returns true without ejecting. Otherwise
		// each pass ejects the tray and asks Retry or Cancel; Retry waits two seconds and checks
		// again, and Cancel returns false.
		if (!this.IsMediaReady(out errormessage))
		{
			bool bReady = true;
			do
			{
				bReady = true;
				burner.OpenCDROM();
				if (MessageBox.Show(errormessage, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Information)== DialogResult.Retry)
				{
					Thread.Sleep(2000);
					bReady = this.IsMediaReady(out errormessage);
					bResultado = true;
				}
				else
				{
					bResultado = false;
					break;
				}
			}while (!bReady);
		}

		return bResultado;
	}

	/// <summary>
	/// Check whether the media is ready
	/// </summary>
	/// <returns></returns>
	public bool IsMediaReady(out string errormessage)
	{
		// The checks run in order: no active unit gives false with an empty message, then no disc,
		// then a different media type, then a non-blank disc unless multisession is set. The
		// message strings must be set through Locales first, because string.Format needs a
		// non-null format.
		errormessage = "";
		BurnUnit activate = burner.GetActivateUnit();
		if (activate != null)
		{
			MediaTypes mtypeinserted = activate.Disc.MediaType;

			if (mtypeinserted == MediaTypes.NONE)
			{
				errormessage = string.Format(this.LocaleNoDisk, this.actualType.ToString());
				return false;
			}

			if (mtypeinserted != this.actualType)
			{
				errormessage = string.Format(this.LocaleIncorrectDisk, this.actualType.ToString());
				return false;
			}

			if (!this.multis && activate.Disc.State != DiscStates.BLANK)
			{
				errormessage = string.Format(this.LocaleNoBlank, this.actualType.ToString());
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Run the thread where we wait for the media
	/// </summary>
	public void StartWaitThread()
	{
		// The flag is cleared so the controller can wait again after an earlier cancel.
		cancel = false;

		runWait = new Thread(new ThreadStart(RunWait));

		runWait.Name = "Waiter";

		runWait.Start();
	}

	/// <summary>
	/// Thread to wait...
	/// </summary>
	private void RunWait()
	{
		BurnUnit activate = null;
		bool bready = false;
		// Each pass ejects the tray, polls IsCDReady once a second, then runs the same checks as
		// IsMediaReady. A failure is shown in red on the wait form, and the loop starts over,
		// ejecting again.
		while (!cancel && !bready)
		{
			this.burner.OpenCDROM();
			while (!this.burner.IsCDReady() && !cancel)
				Thread.Sleep(1000);

			activate = burner.GetActivateUnit();
			if (activate == null)
				continue;
			MediaTypes mtypeinserted = activate.Disc.MediaType;

			if (mtypeinserted == MediaTypes.NONE)
			{
				wf.SetErrorText(string.Format(this.LocaleNoDisk, this.actualType.ToString()));
				continue;
			}

			if (mtypeinserted != this.actualType)
			{
				wf.SetErrorText(string.Format(this.LocaleIncorrectDisk, this.actualType.ToString()));
				continue;
			}

			if (!this.multis && activate.Disc.State != DiscStates.BLANK)
			{
				wf.SetErrorText(string.Format(this.LocaleNoBlank, this.actualType.ToString()));
				continue;
			}


			bready = true;
		}

		// Result is set to true only when the loop ended because a suitable disc was found.
		if (!cancel)
			this.result = true;

		// RunWait runs on the worker thread, so closing the form is queued to the form's own
		// thread when needed.
		if (wf.InvokeRequired)
			wf.BeginInvoke(new MethodInvoker(wf.Close));
		else
			wf.Close();
	}

	/// <summary>
	/// EL usuario pulsa cancelar. ===> Parar el thread que atiende al usuario
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void cancel_Click(object sender, EventArgs e)
	{
		// This runs on the form's thread. Setting the flag lets RunWait leave its loops and close
		// the form itself. Only if the thread is still alive after 20 seconds is it interrupted
		// and the form closed here. If no thread was started, only the flags change.
		this.cancel = true;
		this.result = false;
		if ((this.runWait != null) && !this.runWait.Join(20000))
		{
			if (this.runWait != null)
				try
				{
					this.runWait.Interrupt();
				}
				catch {}
				finally
				{
					wf.Close();
				}
		}
	}
#endregion
	}
}
