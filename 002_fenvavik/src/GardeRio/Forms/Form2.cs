/*
 * Dialog that lists the burner's devices and lets the user choose one. Its result is the burner's
 * Device property itself: choosing a row sets Device to that row's drive letter, OK closes and
 * leaves that letter, and Cancel restores the letter that was current when the list was filled. On
 * load it adds the columns and fills one row per device, switching Device to each device in turn
 * to read that device's product data and then switching back. Burn.ShowFormListDevices reads
 * Device after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GardeRio.Components;
using FoxBurnerNet;

namespace GardeRio.Forms
{
    public class Form2 : System.Windows.Forms.Form
    {
        public Form2(Burner burner, CDDrive drive)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            foxBurner = burner;
            cdDrive = drive;
        }

        #region " Windows Form Designer generated code "




        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Info5;
        internal System.Windows.Forms.Label Info4;
        internal System.Windows.Forms.Label Info3;
        internal System.Windows.Forms.Label Info2;
        internal System.Windows.Forms.Label Info1;
        internal System.Windows.Forms.Label Gui5;
        internal System.Windows.Forms.Label Gui4;
        internal System.Windows.Forms.Label Gui3;
        internal System.Windows.Forms.Label Gui2;
        internal System.Windows.Forms.Label Gui1;
        internal System.Windows.Forms.ImageList ImageList1;
        internal System.Windows.Forms.ListView DeviceList;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Button closeWin;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(Form2));
            this.Label1 = new System.Windows.Forms.Label();
            this.Info5 = new System.Windows.Forms.Label();
            this.Info4 = new System.Windows.Forms.Label();
            this.Info3 = new System.Windows.Forms.Label();
            this.Info2 = new System.Windows.Forms.Label();
            this.Info1 = new System.Windows.Forms.Label();
            this.Gui5 = new System.Windows.Forms.Label();
            this.Gui4 = new System.Windows.Forms.Label();
            this.Gui3 = new System.Windows.Forms.Label();
            this.Gui2 = new System.Windows.Forms.Label();
            this.Gui1 = new System.Windows.Forms.Label();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.DeviceList = new System.Windows.Forms.ListView();
            this.Button1 = new System.Windows.Forms.Button();
            this.closeWin = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(336, 264);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(168, 48);
            this.Label1.TabIndex = 42;
            this.Label1.Text = "Klick \"OK\" to set selected Device. \"Cancel\" will set the old device back.";
            this.Label1.TextAlign = ContentAlignment.TopCenter;
            this.Label1.Visible = false;
            // 
            // Info5
            // 
            this.Info5.Location = new System.Drawing.Point(440, 288);
            this.Info5.Name = "Info5";
            this.Info5.Size = new System.Drawing.Size(152, 24);
            this.Info5.TabIndex = 41;
            this.Info5.Text = "...";
            this.Info5.TextAlign = ContentAlignment.MiddleLeft;
            this.Info5.Visible = false;
            // 
            // Info4
            // 
            this.Info4.Location = new System.Drawing.Point(440, 264);
            this.Info4.Name = "Info4";
            this.Info4.Size = new System.Drawing.Size(152, 24);
            this.Info4.TabIndex = 40;
            this.Info4.Text = "...";
            this.Info4.TextAlign = ContentAlignment.MiddleLeft;
            this.Info4.Visible = false;
            // 
            // Info3
            // 
            this.Info3.Location = new System.Drawing.Point(200, 216);
            this.Info3.Name = "Info3";
            this.Info3.Size = new System.Drawing.Size(152, 24);
            this.Info3.TabIndex = 39;
            this.Info3.Text = "...";
            this.Info3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Info2
            // 
            this.Info2.Location = new System.Drawing.Point(200, 192);
            this.Info2.Name = "Info2";
            this.Info2.Size = new System.Drawing.Size(152, 24);
            this.Info2.TabIndex = 38;
            this.Info2.Text = "...";
            this.Info2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Info1
            // 
            this.Info1.Location = new System.Drawing.Point(200, 168);
            this.Info1.Name = "Info1";
            this.Info1.Size = new System.Drawing.Size(152, 24);
            this.Info1.TabIndex = 37;
            this.Info1.Text = "...";
            this.Info1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Gui5
            // 
            this.Gui5.Location = new System.Drawing.Point(280, 288);
            this.Gui5.Name = "Gui5";
            this.Gui5.Size = new System.Drawing.Size(152, 24);
            this.Gui5.TabIndex = 36;
            this.Gui5.Text = "Test Write:";
            this.Gui5.TextAlign = ContentAlignment.MiddleRight;
            this.Gui5.Visible = false;
            // 
            // Gui4
            // 
            this.Gui4.Location = new System.Drawing.Point(288, 264);
            this.Gui4.Name = "Gui4";
            this.Gui4.Size = new System.Drawing.Size(152, 24);
            this.Gui4.TabIndex = 35;
            this.Gui4.Text = "Buffer Underrun protection:";
            this.Gui4.TextAlign = ContentAlignment.MiddleRight;
            this.Gui4.Visible = false;
            // 
            // Gui3
            // 
            this.Gui3.Location = new System.Drawing.Point(24, 216);
            this.Gui3.Name = "Gui3";
            this.Gui3.Size = new System.Drawing.Size(160, 24);
            this.Gui3.TabIndex = 34;
            this.Gui3.Text = "Velocidad Máxima de Lectura";
            this.Gui3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Gui2
            // 
            this.Gui2.Location = new System.Drawing.Point(16, 192);
            this.Gui2.Name = "Gui2";
            this.Gui2.Size = new System.Drawing.Size(168, 24);
            this.Gui2.TabIndex = 33;
            this.Gui2.Text = "Velocidad Máxima de Grabación";
            this.Gui2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Gui1
            // 
            this.Gui1.Location = new System.Drawing.Point(24, 168);
            this.Gui1.Name = "Gui1";
            this.Gui1.Size = new System.Drawing.Size(152, 24);
            this.Gui1.TabIndex = 32;
            this.Gui1.Text = "Tipo Disco: ";
            this.Gui1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ImageList1
            // 
            this.ImageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DeviceList
            // 
            this.DeviceList.FullRowSelect = true;
            this.DeviceList.HideSelection = false;
            this.DeviceList.Location = new System.Drawing.Point(8, 24);
            this.DeviceList.MultiSelect = false;
            this.DeviceList.Name = "DeviceList";
            this.DeviceList.Size = new System.Drawing.Size(616, 136);
            this.DeviceList.SmallImageList = this.ImageList1;
            this.DeviceList.TabIndex = 31;
            this.DeviceList.View = View.Details;
            this.DeviceList.SelectedIndexChanged += new System.EventHandler(this.DeviceList_SelectedIndexChanged);
            // 
            // Button1
            // 
            this.Button1.Image = ((System.Drawing.Image)(resources.GetObject("Button1.Image")));
            this.Button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.Button1.Location = new System.Drawing.Point(400, 216);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(88, 32);
            this.Button1.TabIndex = 30;
            this.Button1.Text = "Aceptar";
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // closeWin
            // 
            this.closeWin.Image = ((System.Drawing.Image)(resources.GetObject("closeWin.Image")));
            this.closeWin.ImageAlign = ContentAlignment.MiddleLeft;
            this.closeWin.Location = new System.Drawing.Point(496, 216);
            this.closeWin.Name = "closeWin";
            this.closeWin.Size = new System.Drawing.Size(88, 32);
            this.closeWin.TabIndex = 29;
            this.closeWin.Text = "Cancelar";
            this.closeWin.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(568, 23);
            this.label2.TabIndex = 43;
            this.label2.Text = "Seleccione la unidad que desee utilizar:";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Form2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(594, 256);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Info5);
            this.Controls.Add(this.Info4);
            this.Controls.Add(this.Info3);
            this.Controls.Add(this.Info2);
            this.Controls.Add(this.Info1);
            this.Controls.Add(this.Gui5);
            this.Controls.Add(this.Gui4);
            this.Controls.Add(this.Gui3);
            this.Controls.Add(this.Gui2);
            this.Controls.Add(this.Gui1);
            this.Controls.Add(this.DeviceList);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.closeWin);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form2";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lista de unidades";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region VARIABLES

        /// <summary>
        /// These bit masks are tested against GetDeviceCapabilities. A value of 0x18000 has both
        /// bits set, so both labels would read "Supported".
        /// </summary>
        public const int BS_WRITE_TEST = 0x8000;
        public const int BS_UNDERRUN_PROTECTION = 0x10000;

        /// <summary>
        /// Captured in FillList and written back by Cancel.
        /// </summary>
        public string oldDevice;

        public Burner foxBurner;

        private CDDrive cdDrive;

        private System.Windows.Forms.Label label2;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region EVENT_HANDLERS

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void Form2_Load(object sender, System.EventArgs e)
        {
            // Create columns for the items and subitems. 
            DeviceList.Columns.Add("Unidad", 280, HorizontalAlignment.Left);
            DeviceList.Columns.Add("ProductoID", 120, HorizontalAlignment.Left);
            DeviceList.Columns.Add("Revisión", 80, HorizontalAlignment.Left);
            DeviceList.Columns.Add("Fabricante", 120, HorizontalAlignment.Left);
            FillList();
        }

        #endregion

        #region OTHER_METHODS

        /// <summary>
        /// Each row's text starts with the drive letter; its first character is used both as the
        /// device key and to find the previously selected row.
        /// </summary>
        public void FillList()
        {
            int ind = 0;

            oldDevice = foxBurner.Device; // obtengo la unidad seleccionada actualmente

            Int32 intNumDevices = foxBurner.GetDevicesNo(true);

            for (int i = 0; i <= intNumDevices - 1; i++)
            {
                var item = new ListViewItem() { Text = foxBurner.GetDevicesDevice((short)i), ImageIndex = 0 };
                // This is a case-sensitive comparison against the first character of the device
                // string.
                if (oldDevice == item.Text.Substring(0, 1)) { ind = i; }
                // Device has to point at this drive before the GetDeviceInformation calls, because
                // they read whichever device is current.
                foxBurner.Device = item.Text.Substring(0, 1);
                DeviceList.Items.Add(item);
                // Items[i] is the row just added, because rows are added in the same order as i.
                DeviceList.Items[i].SubItems.Add(foxBurner.GetDeviceInformationProductID());
                DeviceList.Items[i].SubItems.Add(foxBurner.GetDeviceInformationProductRev());
                DeviceList.Items[i].SubItems.Add(foxBurner.GetDeviceInformationVendorID());
            }
            foxBurner.Device = oldDevice; //restaura devicio
            // With no drives listed, nothing is selected. When oldDevice matches no drive letter, ind
            // stays 0 and the first drive is selected.
            if (DeviceList.Items.Count > ind)
            {
                // Selecting the row raises SelectedIndexChanged, which points Device at that row
                // and refreshes the labels before FillDeviceInfos runs again.
                DeviceList.Items[ind].Selected = true;
            }
            FillDeviceInfos();
        }

        /// <summary>
        /// Reads whichever device Device currently names. A medium type of "BS_NDEF" is shown as
        /// the no-disc text, and any other type is shown as returned.
        /// </summary>
        public void FillDeviceInfos()
        {
            Int32 capabilities, maxSpeed;

            maxSpeed = foxBurner.GetMaxReadSpeed();
            Info3.Text = maxSpeed.ToString();
            maxSpeed = foxBurner.GetMaxBurnSpeed();
            Info2.Text = maxSpeed.ToString();

            capabilities = foxBurner.GetDeviceCapabilities();
            ShowDeviceCapability(Info5, capabilities, BS_WRITE_TEST);
            ShowDeviceCapability(Info4, capabilities, BS_UNDERRUN_PROTECTION);

            String medium = foxBurner.GetMediumInfoType();
            if (medium == "BS_NDEF")
            {
                Info1.Text = "No hay disco";
            }
            else
            {
                Info1.Text = medium;
            }
        }

        /// <summary>
        /// OK only closes the dialog, so Device keeps the letter of the row selected last.
        /// </summary>
        private void Button1_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any nonzero result of the AND shows "Supported"; for example, 0x8000 &amp; 0x8000 is
        /// nonzero.
        /// </summary>
        private void ShowDeviceCapability(Label Control, Int32 DeviceCapabilities, Int32 MaskValue)
        {
            if ((DeviceCapabilities & MaskValue) != 0)
            {
                Control.Text = "Supported";
            }
            else
            {
                Control.Text = "Unsupported";
            }
        }

        private void DeviceList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Falls back to the first row, so that when the change leaves no row selected, Device
            // still names a listed drive.
            foxBurner.Device = DeviceList.Items[0].Text.Substring(0, 1);
            Info1.Text = "...";
            Info2.Text = "...";
            Info3.Text = "...";
            Info4.Text = "...";
            Info5.Text = "...";
            {
                int i;
                ListViewItem item;
                // MultiSelect is off, so this loop sets Device to at most one selected row.
                for (i = 0; i <= DeviceList.SelectedItems.Count - 1; i++)
                {
                    item = DeviceList.SelectedItems[i];
                    foxBurner.Device = item.Text.Substring(0, 1); //establece el valor en propiedad Device
                }
            }
            FillDeviceInfos();
        }
        /// <summary>
        /// Restoring oldDevice before closing makes the caller see the same device it had before
        /// the dialog opened.
        /// </summary>
        private void CancelButton_Click(System.Object sender, System.EventArgs e)
        {
            foxBurner.Device = oldDevice;
            Close();
        }
        #endregion
    }
}
