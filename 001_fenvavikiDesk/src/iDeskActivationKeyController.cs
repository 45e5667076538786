/*
 * Wraps the activation-key form in a controller that shows it modally and reports whether the key
 * was accepted. The accept button copies both text boxes into Key and RetailKey and then asks
 * btnAceptarClick; a true answer sets the result flag and closes the form. On any other close,
 * onClosing decides the outcome if it has a subscriber, and Show returns the flag once the dialog
 * ends.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace fenvavik.iDesk
{
	/// <summary>
	/// Summary description for iDeskActivationKeyController.
	/// </summary>
	public class iDeskActivationKeyController
	{

		private string mKey;
        private string mRetailKey;
        		
		private iDeskActivationKey view;

		/// <summary>
		/// Result returned by Show; it starts false, so closing without acceptance returns false
		/// unless onClosing says otherwise.
		/// </summary>
		private bool continueOrNot = false;

		private bool bUseRetailKey = false;

		public event KeyClosing btnAceptarClick;
		public event KeyClosing onClosing;

		public string Key
		{
			get
			{
				return mKey;
			}
			set
			{
				mKey = value;
			}
		}

        public string RetailKey
        {
            get
            {
                return mRetailKey;
            }
            set
            {
                mRetailKey = value;
            }
        }

		public bool UseRetailKey
		{
			get
			{
				return bUseRetailKey;
			}
			set
			{
				if (value)
				{
					view.txtActivationKey.Width = 120;
					// Moves the box 152 pixels right of its current place; from the designer
					// layout, x 16 and width 272 become x 168 and width 120, still ending at 288
					// and clear of the retail box at x 40 to 104.
					view.txtActivationKey.Location = new System.Drawing.Point(view.txtActivationKey.Location.X + 152,view.txtActivationKey.Location.Y);
					view.txtRetailKey.Enabled = true;
					view.txtRetailKey.Focus();
				}
				else
				{
					view.txtRetailKey.Enabled = false;
				}
			}
		}

        public string strMessage
        {
            get
            {
                return view.lblError.Text;
            }
            set
            {
                view.lblError.Text = value;
            }
        }

		public string strCaption
		{
			get
			{
				return view.Text;
			}
			set
			{
				view.Text = value;
			}
		}

		public string btnText
		{
			get 
			{
				return view.btnAceptar.Text;
			}
			set
			{
                view.btnAceptar.Text = value;
			}
		}

		public string lblInfo
		{
			get 
			{
				return view.lblInfo.Text;
			}
			set
			{
				view.lblInfo.Text = value;
			}
		}

		public iDeskActivationKeyController()
		{
			view = new iDeskActivationKey();
			view.btnAceptar.Click += new EventHandler(btnAceptar_Click);
			view.Closing += new CancelEventHandler(view_Closing);		
		}

		private void btnAceptar_Click(object sender, System.EventArgs e)
		{
            mKey = view.txtActivationKey.Text;
            mRetailKey = view.txtRetailKey.Text;
			// Invokes every subscriber; with several, only the last one's return value decides.
			if (btnAceptarClick())
			{
				continueOrNot = true;
				view.Close();
			}
		}

		public bool Show()
		{
			view.ShowDialog();
			return continueOrNot;
		}

		public void Hide()
		{
			view.Hide();
		}

		private void view_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Skipped once accept has set the flag, so an accepted close never reaches onClosing.
			if (onClosing != null && !continueOrNot)
			{
				continueOrNot = onClosing();
				if (continueOrNot)
				{
					// A true answer keeps the dialog open but leaves the flag set, so the next
					// close bypasses onClosing and Show returns true.
					e.Cancel = true;
				}
			}
		}
	}
}
