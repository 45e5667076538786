/*
 * Activation-key dialog with an info label, an error label, two key text boxes and an accept
 * button; its own Click and Load handlers do nothing, so its behaviour comes from handlers that
 * other code attaches to the public controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace fenvavik.iDesk
{
	/// <summary>
	/// Summary description for iDeskActivationKey.
	/// </summary>
	public class iDeskActivationKey : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lblInfo;
		public System.Windows.Forms.Label lblError;
        public System.Windows.Forms.TextBox txtActivationKey;
		public Infragistics.Win.Misc.UltraButton btnAceptar;
		/// <summary>
		/// Placed at x 40, inside the span of txtActivationKey (x 16 to 288), so the two boxes
		/// overlap unless the activation box is resized or moved.
		/// </summary>
		public System.Windows.Forms.TextBox txtRetailKey;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public iDeskActivationKey()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
			this.lblError = new System.Windows.Forms.Label();
			this.btnAceptar = new Infragistics.Win.Misc.UltraButton();
			this.txtRetailKey = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtActivationKey
			// 
			this.txtActivationKey.Location = new System.Drawing.Point(16, 48);
			this.txtActivationKey.Name = "txtActivationKey";
			this.txtActivationKey.Size = new System.Drawing.Size(272, 20);
			this.txtActivationKey.TabIndex = 2;
			this.txtActivationKey.Text = "";
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfo.Location = new System.Drawing.Point(16, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(272, 24);
			this.lblInfo.TabIndex = 2;
			this.lblInfo.Text = "Introduzca su codigo de activación:";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblError
			// 
			this.lblError.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblError.ForeColor = System.Drawing.Color.Firebrick;
			this.lblError.Location = new System.Drawing.Point(16, 80);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(272, 32);
			this.lblError.TabIndex = 3;
			// 
			// btnAceptar
			// 
			this.btnAceptar.Location = new System.Drawing.Point(216, 120);
			this.btnAceptar.Name = "btnAceptar";
			this.btnAceptar.TabIndex = 4;
			this.btnAceptar.Text = "btnAceptar";
			this.btnAceptar.Click += new System.EventHandler(this.btnAceptar_Click);
			// 
			// txtRetailKey
			// 
			this.txtRetailKey.Location = new System.Drawing.Point(40, 48);
			this.txtRetailKey.Name = "txtRetailKey";
			this.txtRetailKey.Size = new System.Drawing.Size(64, 20);
			this.txtRetailKey.TabIndex = 1;
			this.txtRetailKey.Text = "";
			// 
			// iDeskActivationKey
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(304, 158);
			this.Controls.Add(this.btnAceptar);
			this.Controls.Add(this.lblError);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtActivationKey);
            this.Controls.Add(this.txtRetailKey);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "iDeskActivationKey";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "iDeskActivationKey";
			this.Load += new System.EventHandler(this.iDeskActivationKey_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnAceptar_Click(object sender, System.EventArgs e)
		{
		
		}

		private void iDeskActivationKey_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
