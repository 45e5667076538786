// Stand-in for the design editors' project-name dialog and their base form (part of the separate
// design programs), compiled into the program: a text box with an accept and a cancel button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvavik.iDeskAlbum.Presentacion.Formularios
{
    /// <summary>
    /// Base window of the design editors.
    /// </summary>
    public class Formulario : Form
    {
    }
}

namespace fenvavik.iDeskAlbum.Presentacion.Dialogos
{
    using fenvavik.iDeskAlbum.Presentacion.Formularios;

    /// <summary>
    /// Asks for the name of a project.
    /// </summary>
    public class DlgGuardarNombre : Formulario
    {
        private TextBox txtNombre;
        private Button btnAceptar;
        private Button btnCancelar;

        /// <summary>
        /// Makes the dialog.
        /// </summary>
        public DlgGuardarNombre()
        {
            txtNombre = new TextBox();
            txtNombre.Name = "txtNombre";
            txtNombre.SetBounds(12, 12, 360, 20);
            btnAceptar = new Button();
            btnAceptar.Name = "btnAceptar";
            btnAceptar.DialogResult = DialogResult.OK;
            btnAceptar.SetBounds(216, 44, 75, 25);
            btnCancelar = new Button();
            btnCancelar.Name = "btnCancelar";
            btnCancelar.DialogResult = DialogResult.Cancel;
            btnCancelar.SetBounds(297, 44, 75, 25);
            ClientSize = new Size(384, 81);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            Controls.Add(txtNombre);
            Controls.Add(btnAceptar);
            Controls.Add(btnCancelar);
        }

        public string ProjectNameText
        {
            get { return txtNombre.Text; }
            set { txtNombre.Text = value; }
        }

        /// <summary>
        /// Shows the dialog with a title and the texts of its accept and cancel buttons; returns
        /// OK when the name is accepted.
        /// </summary>
        public DialogResult Mostrar(Formulario owner, string title, string[] buttonTexts)
        {
            Text = title;
            btnAceptar.Text = buttonTexts[0];
            btnCancelar.Text = buttonTexts[1];
            return ShowDialog(owner);
        }
    }
}
