/*
 * Defines a fixed dialog where the user picks a burner drive, CD or DVD media, and the
 * delete-after-burn and verify options, and follows burn progress in a group box. Its controls are
 * public, so callers read and set them directly. Assigning Locales copies the localized strings
 * into the Locale fields, and Internationalization then pushes them onto the controls. ChangeMode
 * grows or shrinks the window to show or hide the progress group.
 */
namespace fenvavik.Burning
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinProgressBar;

	/// <summary>
	/// Descripción breve de BurnOptions.
	/// </summary>
	/// 
	public class BurnOptions : System.Windows.Forms.Form
	{
		public 	Infragistics.Win.Misc.UltraButton		btnBurn;
		public	System.Windows.Forms.CheckBox			checkBorrarTrasProcesar;
		public	System.Windows.Forms.Label			numeroCDs;
		public 	Infragistics.Win.Misc.UltraButton		btnCancel;
		public	System.Windows.Forms.Label			grabandoCD;
		public 	Infragistics.Win.UltraWinProgressBar.UltraProgressBar progresoGrabacion;
		public	System.Windows.Forms.Label			label1;
		public 	System.Windows.Forms.CheckBox	checkData;
		public	Infragistics.Win.Misc.UltraGroupBox	GroupGrabar;
		public 	System.Windows.Forms.ComboBox 	listaGrabadoras;
		public	System.Windows.Forms.ComboBox 	CDDVD;
		public	System.Windows.Forms.Label			label2;
		public 	System.Windows.Forms.Label 			lblRolloInicial;

	/// <summary>
	/// Cursor.Current is a static property, so this changes the cursor for the whole application,
	/// not just this form.
	/// </summary>
	public void SetCursor(Cursor cursor)
	{
		Cursor.Current = cursor;
	}
	/// <summary>
	/// Variable del diseñador requerida.
	/// </summary>
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Internationalization runs here before any Locales has been assigned, so the controls take
	/// whatever the Locale fields hold at that point. The 250 height starts the form with the
	/// progress group hidden, as ChangeMode(false) does.
	/// </summary>
	public BurnOptions()
	{
		InitializeComponent();
		Internationalization();
		this.Size = new Size(409, 250);
	}

	private BurnFoldersLocalization locales;
	/// <summary>
	/// Sets the localized texts of the form
	/// </summary>
	/// 
	public BurnFoldersLocalization Locales
	{
		get { return this.locales; }
		// The value must not be null, since its members are read at once; every string is copied
		// before the controls are refreshed.
		set 
		{ 
			this.locales = value;
			LocaleBurnOptions								= locales.LocaleBurnOptions;  
			LocaleDeleteAfterBurn						= locales.LocaleDeleteAfterBurn;  
			LocaleCheckData									= locales.LocaleCheckData;  
			LocaleBurn											= locales.LocaleBurn;  
			LocaleCancel										= locales.LocaleCancel;  
			LocaleSelectUnit								= locales.LocaleSelectUnit; 
			LocaleDiskType									= locales.LocaleDiskType;  
			LocaleWillBurn									= locales.LocaleWillBurn ; 
			LocaleRolloInicial							= locales.LocaleRolloInicial; 
			LocaleGroupGrabar								= locales.LocaleGroupGrabar ; 
			LocaleBurnProgress							= locales.LocaleBurnProgress;  

			Internationalization();
		}
	}

	public string LocaleBurnOptions;	

	public string LocaleDeleteAfterBurn;
	public string LocaleCheckData;
	public string LocaleBurn;
	public string LocaleCancel;
		
	public string LocaleSelectUnit;

	public string LocaleDiskType;
	public string LocaleWillBurn;

	public string LocaleRolloInicial;
	public string LocaleGroupGrabar;
	public string LocaleBurnProgress;
	/// <summary>
	/// Copies each Locale field onto its matching control and onto the form caption. It is called
	/// from the constructor and from the Locales setter, so a change of language shows at once.
	/// </summary>
	private void Internationalization()
			{
			this.Text															= LocaleBurnOptions;
		this.checkBorrarTrasProcesar.Text= LocaleDeleteAfterBurn;
		this.checkData.Text					=	LocaleCheckData;

		this.btnBurn.Text						=	LocaleBurn;
		this.btnCancel.Text					=	LocaleCancel;
		
		this.label1.Text						=	LocaleSelectUnit;
		this.label2.Text						=	LocaleDiskType;
		this.numeroCDs.Text					=	LocaleWillBurn;
		this.lblRolloInicial.Text 	= LocaleRolloInicial;
		this.GroupGrabar.Text				= LocaleGroupGrabar;
		this.progresoGrabacion.Text	= LocaleBurnProgress;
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
        /// GroupGrabar sits at y 222 and is 112 high, so it ends at 334. A height of 376 brings it
        /// into view, while 250 cuts the form off just below the drive and checkbox rows.
        /// </summary>
        public void ChangeMode(bool mode)
        {
			if (mode)
                this.Size = new System.Drawing.Size(409, 376);
			else
				this.Size = new System.Drawing.Size(409, 250);

        }

		private void InitializeComponent()
              {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BurnOptions));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.checkBorrarTrasProcesar = new System.Windows.Forms.CheckBox();
			this.numeroCDs = new System.Windows.Forms.Label();
			this.btnBurn = new Infragistics.Win.Misc.UltraButton();
			this.GroupGrabar = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.grabandoCD = new System.Windows.Forms.Label();
			this.progresoGrabacion = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.checkData = new System.Windows.Forms.CheckBox();
			this.listaGrabadoras = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.CDDVD = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblRolloInicial = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.GroupGrabar)).BeginInit();
			this.GroupGrabar.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBorrarTrasProcesar
			// 
			this.checkBorrarTrasProcesar.Location = new System.Drawing.Point(116, 31);
			this.checkBorrarTrasProcesar.Name = "checkBorrarTrasProcesar";
			this.checkBorrarTrasProcesar.Size = new System.Drawing.Size(41, 16);
			this.checkBorrarTrasProcesar.TabIndex = 0;
			this.checkBorrarTrasProcesar.Text = "Delete orders after burning";
			// 
			// numeroCDs
			// 
			this.numeroCDs.Location = new System.Drawing.Point(16, 146);
			this.numeroCDs.Name = "numeroCDs";
			this.numeroCDs.Size = new System.Drawing.Size(344, 16);
			this.numeroCDs.TabIndex = 1;
			this.numeroCDs.Text = "{0} Orders will be saved in {1} CDs o {2} DVDs";
			// 
			// btnBurn
			// 
			this.btnBurn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			appearance1.ForeColor = System.Drawing.Color.White;
			appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
			appearance1.TextHAlign = Infragistics.Win.HAlign.Center;
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.btnBurn.Appearance = appearance1;
			this.btnBurn.BackColor = System.Drawing.Color.Transparent;
			this.btnBurn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoftExtended;
			this.btnBurn.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance2.ForeColor = System.Drawing.Color.White;
			appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
			appearance2.TextHAlign = Infragistics.Win.HAlign.Center;
			appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.btnBurn.HotTrackAppearance = appearance2;
			this.btnBurn.HotTracking = true;
			this.btnBurn.Location = new System.Drawing.Point(330, 12);
			this.btnBurn.Name = "btnBurn";
			appearance3.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance3.ImageBackground")));
			this.btnBurn.PressedAppearance = appearance3;
			this.btnBurn.ShowFocusRect = false;
			this.btnBurn.ShowOutline = false;
			this.btnBurn.Size = new System.Drawing.Size(64, 64);
			this.btnBurn.SupportThemes = false;
			this.btnBurn.TabIndex = 4;
			this.btnBurn.Text = "Grabar";
			// 
			// GroupGrabar
			// 
			this.GroupGrabar.Controls.Add(this.btnCancel);
			this.GroupGrabar.Controls.Add(this.grabandoCD);
			this.GroupGrabar.Controls.Add(this.progresoGrabacion);
			this.GroupGrabar.Location = new System.Drawing.Point(6, 222);
			this.GroupGrabar.Name = "GroupGrabar";
			this.GroupGrabar.Size = new System.Drawing.Size(384, 112);
			this.GroupGrabar.SupportThemes = false;
			this.GroupGrabar.TabIndex = 8;
			this.GroupGrabar.Text = "Grabación";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(16, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancelar";
			// 
			// grabandoCD
			// 
			this.grabandoCD.Location = new System.Drawing.Point(16, 24);
			this.grabandoCD.Name = "grabandoCD";
			this.grabandoCD.Size = new System.Drawing.Size(264, 16);
			this.grabandoCD.TabIndex = 9;
			this.grabandoCD.Text = "Grabando CD {0}/{1}";
			// 
			// progresoGrabacion
			// 
			this.progresoGrabacion.Location = new System.Drawing.Point(16, 48);
			this.progresoGrabacion.Name = "progresoGrabacion";
			this.progresoGrabacion.Size = new System.Drawing.Size(352, 23);
			this.progresoGrabacion.TabIndex = 8;
			this.progresoGrabacion.Text = "Grabado [Formatted]";
			// 
			// checkData
			// 
			this.checkData.Location = new System.Drawing.Point(16, 178);
			this.checkData.Name = "checkData";
			this.checkData.Size = new System.Drawing.Size(373, 16);
			this.checkData.TabIndex = 9;
			this.checkData.Text = "Check CD after burning (not for laptops)";
			// 
			// listaGrabadoras
			// 
			this.listaGrabadoras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listaGrabadoras.Location = new System.Drawing.Point(16, 114);
			this.listaGrabadoras.Name = "listaGrabadoras";
			this.listaGrabadoras.Size = new System.Drawing.Size(256, 21);
			this.listaGrabadoras.TabIndex = 10;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 87);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(247, 18);
			this.label1.TabIndex = 11;
			this.label1.Text = "Select Drive";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// CDDVD
			// 
			this.CDDVD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CDDVD.Items.AddRange(new object[] {
            "CD",
            "DVD"});
			this.CDDVD.Location = new System.Drawing.Point(288, 114);
			this.CDDVD.Name = "CDDVD";
			this.CDDVD.Size = new System.Drawing.Size(88, 21);
			this.CDDVD.TabIndex = 12;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(288, 89);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "Media type";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lblRolloInicial
			// 
			this.lblRolloInicial.Location = new System.Drawing.Point(12, 21);
			this.lblRolloInicial.Name = "lblRolloInicial";
			this.lblRolloInicial.Size = new System.Drawing.Size(294, 46);
			this.lblRolloInicial.TabIndex = 14;
			this.lblRolloInicial.Text = "Seleccione unidad y tipo de disco para la grabación de su pedido y pulse el botón" +
    " Grabar";
			// 
			// BurnOptions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(403, 218);
			this.Controls.Add(this.lblRolloInicial);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CDDVD);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listaGrabadoras);
			this.Controls.Add(this.checkData);
			this.Controls.Add(this.GroupGrabar);
			this.Controls.Add(this.btnBurn);
			this.Controls.Add(this.numeroCDs);
			this.Controls.Add(this.checkBorrarTrasProcesar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BurnOptions";
			this.Text = "Opciones de Grabación";
			((System.ComponentModel.ISupportInitialize)(this.GroupGrabar)).EndInit();
			this.GroupGrabar.ResumeLayout(false);
			this.ResumeLayout(false);

              }
		#endregion

	}
}
