// Replacement for Infragistics.Win.Misc.UltraGroupBox over a plain WinForms GroupBox.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A group box with a caption.
    /// </summary>
    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public bool SupportThemes = true;

        /// <summary>
        /// Starts the designer's initialization.
        /// </summary>
        public void BeginInit()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Ends the designer's initialization.
        /// </summary>
        public void EndInit()
        {
            ResumeLayout(false);
        }
    }
}
