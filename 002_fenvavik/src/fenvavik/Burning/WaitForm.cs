namespace fenvavik.Burning
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Win.Misc;

	/// <summary>
	/// Descripción breve de WaitForm.
	/// </summary>
	public class WaitForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label Label;
		public UltraButton cancel;

	#region String para cambios de idioma
	
	public string LocaleWaiting;
	public string LocaleCancel;
	public string LocaleInsertBlank;


	#endregion
	
	private BurnFoldersLocalization locales;
	/// <summary>
	/// Sets the localized texts of the form
	/// </summary>
	/// 
	public BurnFoldersLocalization Locales
	{
		get { return this.locales; }
		set 
		{ 
			// value must not be null.
			this.locales = value;

			LocaleWaiting			= locales.LocaleWaiting;
			LocaleCancel			= locales.LocaleCancel;

			LocaleInsertBlank		= locales.LocaleInsertBlank;

			this.Text			= LocaleWaiting;
			this.cancel.Text	= LocaleCancel;
			// WaitController overwrites this label with its own SetText prompt right afterwards.
			this.Label.Text		=	LocaleInsertBlank;
		}
	}

	/// <summary>
	/// Variable del diseñador requerida.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public WaitForm()
	{
		//
		// Necesario para admitir el Diseñador de Windows Forms
		//
		InitializeComponent();

		// The Locale fields are unset here, so the designer texts are replaced until Locales is
		// assigned.
		this.Text			= LocaleWaiting;
		this.cancel.Text	= LocaleCancel;
		this.Label.Text		=	LocaleInsertBlank;
	}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.Label = new System.Windows.Forms.Label();
			this.cancel = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// Label
			// 
			this.Label.Location = new System.Drawing.Point(16, 16);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(256, 32);
			this.Label.TabIndex = 0;
			this.Label.Text = "Inserte un CD o DVD en blanco...";
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(176, 56);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(96, 24);
			this.cancel.TabIndex = 1;
			this.cancel.Text = "Cancel";
			// 
			// WaitForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 88);
			this.ControlBox = false;
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.Label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "WaitForm";
			this.Text = "Esperando...";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cambios de texto
		/// </summary>
		/// <param name="text"></param>
		public void SetText(string text)
		{
			this.Label.Text = text;
		}

		/// <summary>
		/// Cambios de texto
		/// </summary>
		/// <param name="text"></param>
		public void SetErrorText(string text)
		{
			this.Label.Text = text;
			// SetText never resets the colour, so prompts shown after an error stay red.
			this.Label.ForeColor = Color.Red;	
		}
	}
}
