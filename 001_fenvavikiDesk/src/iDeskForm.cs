using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace fenvavik.iDesk
{
	/// <summary>
	/// Base form that raises DeviceChanged for every WM_DEVICECHANGE message it receives.
	/// </summary>
	public class iDeskForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		[StructLayout( LayoutKind.Sequential)]
		public struct DEV_BROADCAST_VOLUME
		{
			public int dbcv_size;  
			public int dbcv_devicetype; 
			public int dbcv_reserved; 
			public int dbcv_unitmask;
		}

		public delegate void delegateDeviceChanged();
		public event delegateDeviceChanged DeviceChanged;

		protected override void WndProc(ref Message m)  
		{  
			switch(m.Msg)  
			{  
				case 0x219:     // WM_DEVICECHANGE    
					// Every wParam value raises the same event, so handlers cannot tell what kind
					// of device change occurred.
					switch((int)m.WParam) //evento, puede ser de diferentes	
					{  
						case 0x8000 :      //hay un dispositivo nuevo  	
							if (DeviceChanged != null) DeviceChanged();
							break;

						case 0x8001 :
							if (DeviceChanged != null) DeviceChanged();
							break;
						default:
							if (DeviceChanged != null) DeviceChanged();
							break;
					}  
					break; //case del evento  
			}  
			// Runs after the handlers, so default message processing still happens.
			base.WndProc (ref m);  
		}

		public iDeskForm()
		{
			InitializeComponent();
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "iDeskForm";
		}
		#endregion
	}
}
